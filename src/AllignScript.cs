/*
 * Moves and rotates the follower through the four mover transforms in turn with iTween. The first
 * step starts when the component is enabled, and the later ones start after 3, 7 and 14 seconds,
 * each aiming the follower at the next mover's position and rotation.
 */
using UnityEngine;

public class AllignScript : MonoBehaviour
{

    public Transform[] mover;
    public Transform follower;

    void OnEnable()
    {
        MoveObj();
        Invoke("MoveObj1", 3f);
        Invoke("MoveObj2", 7f);
        Invoke("MoveObj3", 14f);
    }

    void MoveObj()
    {
        // The third argument is the tween time, so this move spans 20 seconds and is still under
        // way when MoveObj1 starts a new tween at 3 seconds.
        iTween.MoveTo(follower.gameObject, mover[0].position, 20);
        iTween.RotateTo(follower.gameObject, mover[0].eulerAngles, 15);

    }

    void MoveObj1()
    {
        iTween.MoveTo(follower.gameObject, mover[1].position, 15);
        iTween.RotateTo(follower.gameObject, mover[1].eulerAngles, 5);

    }

    void MoveObj2()
    {
        iTween.MoveTo(follower.gameObject, mover[2].position, 15);
        iTween.RotateTo(follower.gameObject, mover[2].eulerAngles, 5);

    }

    void MoveObj3()
    {
        iTween.MoveTo(follower.gameObject, mover[3].position, 15);
        iTween.RotateTo(follower.gameObject, mover[3].eulerAngles, 5);

    }
}
