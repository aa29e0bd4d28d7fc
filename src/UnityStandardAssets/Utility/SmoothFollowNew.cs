/*
 * A third-person follow camera for the object named "EmptyBody". In LateUpdate it eases its yaw
 * toward the target's yaw plus RotationY and its height toward the target's height plus height. It
 * then places itself distance units behind the target along that yaw and looks at it. Free skips
 * the easing and the look-at, so yaw and height stay as they are. Update eases the Camera's field
 * of view unless LevelComp is set. Private helpers move EmptyBody toward a fight camera point,
 * back to its starting local pose, or upward, easing one step per call.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollowNew : MonoBehaviour
    {
        public float _OOoffset;
		public float distance = 11.0f;
		public float height = 6.0f;

		[SerializeField]
		public Transform target;
		private Transform camera_switch_point_super_villian_fight;

		private Vector3 empty_body_original_position;
		private Quaternion empty_body_original_rotation;

		public float RotationY;
		public float rotationDamping;
		public float heightDamping;
		private float originalDistance;
		private float idleDistance;

		private float idleFieldofView = 40.0f;
		private float walkFiedlofView = 40.0f;

        public bool Free;
	    public bool LevelComp;
        public bool isFightSequence;
        private bool isGameplayScene;

		private void Awake()
		{
			// isGameplayScene is set only when an EventHandlerHUD exists in the scene.
			if (FindObjectOfType<EventHandlerHUD>())
				isGameplayScene = true;
		}

		private void Start(){
			isFightSequence=false;
			// Start replaces any target set in the Inspector, and both named objects must exist at
			// start.
			target=GameObject.Find ("EmptyBody").transform;
			empty_body_original_position=target.localPosition;
			empty_body_original_rotation=target.localRotation;
			originalDistance=distance;
			// The idle framing sits 2 units closer, for example 9 when distance is 11.
			idleDistance=distance-2f;
			camera_switch_point_super_villian_fight=GameObject.Find ("camera_switch_point_super_villian_fight").transform;
		}

		private void Update()
		{
			if (!LevelComp)
				MoveCameraFieldOfView();
		}

		private void LateUpdate()
		{
			// Picks up a new EmptyBody if the old target was destroyed.
			if(!target && GameObject.Find ("EmptyBody"))
				target=GameObject.Find ("EmptyBody").transform;
			if (!target)
				return;

            resetY();
			float yaw;
			float targetHeight;
			float currentRotationAngle;
			float currentHeight;
			Quaternion currentRotation;
		
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;

			yaw = target.eulerAngles.y;
			targetHeight = target.position.y + height;
			
			if (!Free)
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, yaw + RotationY, rotationDamping * Time.deltaTime);

            if (!Free)
                currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);

			currentRotation = new Quaternion();
			currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			transform.position = target.position;
			// With yaw 0 and distance 11, the camera ends up 11 units along negative z from the
			// target before its height is replaced.
			transform.position -= currentRotation * Vector3.forward * distance;
			
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			
			// In Free mode the camera keeps its previous orientation.
			if (!Free)
			transform.LookAt(target);
		}

        /// <summary>
        /// Values beyond ±360 reset to 0, and values past ±180 jump to the opposite end; for
        /// example 200 becomes -180, not -160.
        /// </summary>
        private void resetY()
        {
            if (RotationY > 360)
                RotationY = 0;
            else if (RotationY < -360)
                RotationY = 0;

            if (RotationY > 180)
                RotationY = -180;

            if (RotationY < -180)
                RotationY = 180;
        }

		private void MoveEmptyBodyForFightSequence(){
			if (!camera_switch_point_super_villian_fight)
				camera_switch_point_super_villian_fight=GameObject.Find ("camera_switch_point_super_villian_fight").transform;
			target.position=Vector3.Lerp(target.position, camera_switch_point_super_villian_fight.position, Time.deltaTime*3);
			target.rotation=Quaternion.Slerp(target.rotation,camera_switch_point_super_villian_fight.rotation,Time.deltaTime*3);
		}

		private void MoveBackToOriginalTransform(){
			target.localPosition=Vector3.Lerp(target.localPosition,empty_body_original_position,Time.deltaTime*2);	
			target.localRotation=Quaternion.Slerp(target.localRotation,empty_body_original_rotation,Time.deltaTime*3);
			// While the robot animator's base layer is in Idle, distance eases toward the closer
			// idle value, otherwise back to the original.
			if(References.Instance.RoboAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
				distance=Mathf.Lerp(distance,idleDistance,Time.deltaTime);
			}
			else
				distance=Mathf.Lerp(distance,originalDistance,Time.deltaTime*2);
		}

		private void MoveEmptyBodyUp(){
			// The goal is always one unit above the current spot, so repeated calls keep rising by
			// about 2 times deltaTime per call; distance grows the same way while RotationY eases
			// toward 90.
			target.localPosition=Vector3.Lerp(target.localPosition,target.localPosition+new Vector3(0,1,0),Time.deltaTime*2);
			distance=Mathf.Lerp(distance,distance+3,Time.deltaTime*2);
			RotationY=Mathf.Lerp(RotationY,90,Time.deltaTime*2);
		}
	
		private void MoveCameraFieldOfView(){
			// With both field-of-view values set to 40, either branch eases toward 40 at a 0.8
			// times deltaTime fraction per frame.
			if((References.Instance.RoboAnimator &&References.Instance.RoboAnimator.gameObject.activeInHierarchy && References.Instance.RoboAnimator.GetFloat("motion")==0)||(References.Instance.SharkAnimator && References.Instance.SharkAnimator.gameObject.activeInHierarchy && References.Instance.SharkAnimator.GetFloat("motion")==0)){
				GetComponent<Camera>().fieldOfView=Mathf.Lerp(GetComponent<Camera>().fieldOfView,idleFieldofView,Time.deltaTime*0.8f);
			}
			if((References.Instance.RoboAnimator &&References.Instance.RoboAnimator.gameObject.activeInHierarchy && References.Instance.RoboAnimator.GetFloat("motion")!=0)||(References.Instance.SharkAnimator && References.Instance.SharkAnimator.gameObject.activeInHierarchy && References.Instance.SharkAnimator.GetFloat("motion")!=0)){
				GetComponent<Camera>().fieldOfView=Mathf.Lerp(GetComponent<Camera>().fieldOfView,walkFiedlofView,Time.deltaTime*0.8f);
			}
		}
	}
}
