/*
 * Forwards two public calls to the referenced PlayerController's ShowShark and ShowRobo methods.
 */
using UnityEngine;

public class AnimatorShiftCall : MonoBehaviour
{

    public PlayerController PC;
    public void shiftToDino()
    {
        PC.ShowShark();
    }
    public void shiftToRobo()
    {
        PC.ShowRobo();
    }
}
