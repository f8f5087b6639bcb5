/*
 * Aims an artillery piece at the player and fires a raycast beam in bursts. Enabling shows the
 * beam for LifeTime, Stop then deactivates the object, and OnDisable schedules Shoot to reactivate
 * it after ShootEvery. While not paused, each physics step draws the beam to whatever the ray hits
 * within 100 units. The first player contact in a burst calls Hitted.
 */
using UnityEngine;

[System.Serializable]
public class LaserEmitter : MonoBehaviour {
	
	public GameObject Fx_Hit;

	public GameObject LaserContactFX;
	public ParticleSystem LaserBallFX;

	[HideInInspector]
	public GameObject CloneLaserContactFX;

	public GameObject Artilary;
	public GameObject Player;
	public ControlSystem ControlSystem;
	public LineRenderer MyLineRenderer;
	public AudioSource MyAudioSource;
	public float LifeTime;
	public float ShootEvery=2;

	public Transform RayCastStart;
	public Transform RayCastEnd;
	public LayerMask HoldProjectile;
	
	
	public  void Start () {
	    CloneLaserContactFX = Instantiate(LaserContactFX,RayCastEnd.position,LaserContactFX.transform.rotation);
	}
	
	public void OnEnable (){
		MyLineRenderer.enabled = true;
		LaserBallFX.Play();
		MyAudioSource.Play();
		Invoke("Stop",LifeTime);
	}
	
	public void OnDisable (){
		LaserBallFX.Stop();
		CloneLaserContactFX.SetActive(false);
		Invoke("Shoot",ShootEvery);
	}
	
	public void Shoot (){
		gameObject.SetActive(true);
	}
	
	public void Stop (){
		gameObject.SetActive(false);
	}

	public  void Update () {
        Vector3 Dif = Player.transform.position-Artilary.transform.position;
		// The 90 degree offset aims local down at the player. With the player straight to the
		// right, Dif is (1,0), atan2 gives 0 and angle is 90; rotating by 90 turns local down
		// toward +x, which matches the -up raycast.
		var angle =Mathf.Atan2(Dif.y,Dif.x)*Mathf.Rad2Deg+90;
		Artilary.transform.rotation=Quaternion.Euler(new Vector3(0,0,angle));
	}
	
	public void FixedUpdate (){
		if(!Static.IsPaused){
			RaycastHit2D Ray =Physics2D.Raycast(RayCastStart.transform.position,-RayCastStart.transform.up,100,HoldProjectile);
			if(Ray.collider!=null){
				MyLineRenderer.SetPosition(0,RayCastStart.transform.position);
				MyLineRenderer.SetPosition(1,Ray.point);
				CloneLaserContactFX.transform.position=Ray.point;
				// The contact effect follows the hit point and shows only while the line is
				// visible.
				CloneLaserContactFX.SetActive(MyLineRenderer.enabled);
				if(Ray.collider.gameObject.tag=="Player" && MyLineRenderer.enabled){
					this.ControlSystem.Hitted();
					CloneLaserContactFX.SetActive(false);
					// Hiding the line means the beam stays invisible and harmless for the rest of this
					// firing (OnEnable shows it again), although the raycast continues to run.
					MyLineRenderer.enabled = false;
					GameObject FX = Instantiate(Fx_Hit,Ray.point,Fx_Hit.transform.rotation);
					Destroy(FX,2);
				}
			}
			else{
				// When nothing is hit, the beam is drawn to RayCastEnd and the contact effect is
				// hidden.
				CloneLaserContactFX.SetActive(false);
				MyLineRenderer.SetPosition(0,RayCastStart.transform.position);
				MyLineRenderer.SetPosition(1,RayCastEnd.transform.position);
			}
		}
	}
}
