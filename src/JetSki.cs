/*
 * Turns a jet ski into a burning wreck when hit and throws its Driver off as a separate NPC. OnHit
 * starts HitReaction only once. The coroutine launches the ski with physics, stops its
 * SurfaceMove, spawns fire effects and unparents the driver. It gives the driver the ski's
 * navigation data, restarts its SurfaceMove half a second later and tags it Enemy after another
 * second. InJaw returns the driver object.
 */
using UnityEngine;
using System.Collections;

public class JetSki : MonoBehaviour
{
    bool isHit;

    public GameObject Driver;

    IEnumerator HitReaction()
    {
        gameObject.AddComponent<Rigidbody>();
        // World-space impulses push the ski up and forward, and a torque about its own forward
        // axis rolls it.
        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 6, ForceMode.Impulse);
        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward * 8, ForceMode.Impulse);
        gameObject.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * 8, ForceMode.Impulse);
        gameObject.GetComponent<SurfaceMove>().enabled = false;
        // The handle child is removed from the driver if present, so the driver leaves without it.
        if (Driver.transform.FindChild("Jet_Ski_Handle"))
        {
            Destroy(Driver.transform.FindChild("Jet_Ski_Handle").gameObject);
        }
        Driver.transform.parent = null;
        Driver.name = "human";
        // Both effects are loaded from Resources, parented to the ski and placed at its local
        // origin, so they follow the wreck.
        GameObject fire = (GameObject)GameObject.Instantiate(Resources.Load("Effects/Fire"), gameObject.transform.position, Quaternion.identity);
        fire.transform.SetParent(gameObject.transform);
        fire.transform.localPosition = Vector3.zero;
        GameObject fireExplosion = (GameObject)GameObject.Instantiate(Resources.Load("Effects/FireExplosion"), gameObject.transform.position, Quaternion.identity);
        fireExplosion.transform.SetParent(gameObject.transform);
        fireExplosion.transform.localPosition = Vector3.zero;

        Driver.AddComponent<Rigidbody>();
        Driver.GetComponent<Rigidbody>().AddForce(Driver.transform.right * 8, ForceMode.Impulse);
        // The navigation data is copied before the driver's SurfaceMove restarts, so its targets
        // come from the ski's NavCube at the ski's height.
        Driver.GetComponent<SurfaceMove>().NavCube = gameObject.GetComponent<SurfaceMove>().NavCube;
        Driver.GetComponent<SurfaceMove>().target = gameObject.GetComponent<SurfaceMove>().target;
        Driver.GetComponent<SurfaceMove>().effectiveHeight = gameObject.GetComponent<SurfaceMove>().effectiveHeight;
        Driver.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(.5f);
        // The driver may be destroyed during the wait, so each step after a yield checks it.
        if (Driver)
        {
            Destroy(Driver.GetComponent<Rigidbody>());
            Driver.GetComponent<SurfaceMove>().isActive = true;
            Driver.GetComponent<SurfaceMove>().Start();
        }
        yield return new WaitForSeconds(1f);

        if (Driver)
        {
            Driver.transform.tag = "Enemy";
        }
        // The ski is removed five seconds after this point, about six and a half seconds after the
        // hit.
        Destroy(gameObject, 5);


    }

    public void OnHit()
    {
        if (!isHit)
        {
            isHit = true;
            StartCoroutine(HitReaction());
        }
    }

    public GameObject InJaw()
    {
        return Driver;
    }

}
