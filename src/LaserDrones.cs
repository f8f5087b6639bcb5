/*
 * Runs a laser beam stretched between two drones as a timed cycle. After DelayTime, Shoot and Stop
 * schedule each other by Invoke, alternating ActiveTime of firing with InactiveTime of rest. While
 * firing, FixedUpdate linecasts between the drones and can hit the player once per firing. A
 * cloned bar fills during firing and drains during rest, changing color as a warning. A trigger
 * tagged AMP pauses everything for AMPTime and then restarts the cycle with Shoot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LaserDrones : MonoBehaviour {

    public GameObject[] Fx_AMP;
    public GameObject Fx_Hit;

    public float DelayTime;
    public float ActiveTime=1;
    public float InactiveTime=1;

    public Color GoColor;
    public Color DangerColor;
    public Color StopColor;

    public GameObject Drone1;
    public GameObject Drone2;

    public Material MyMat1;
    public Material MyMat2;

    public AudioSource MyAudioSource;

    public GameObject BareBack;
    private GameObject BareClone;
    private GameObject BareCloneBack;

    private SpriteRenderer BareSpriteRenderer;

    public LineRenderer MyLineRenderer;

    public LayerMask MyLayerMask;

    public bool IsLaser=false;

    public float AMPTime=4;

	public JetpackXmlManager JetpackXmlManager;
	public ControlSystem ControlSystem;


	public void Awake (){
		// The bar is cloned once here; later steps only reset its scale and color, so the clone
		// persists across enable cycles.
		BareCloneBack = Instantiate(BareBack,transform.position,BareBack.transform.rotation);
        BareClone = BareCloneBack.transform.Find("Bare").gameObject;
        BareSpriteRenderer = BareClone.GetComponent<SpriteRenderer>();
	}

	public void OnEnable (){
		BareClone.transform.localScale=new Vector3(0,1,1);
		MyLineRenderer.material=MyMat1;
		MyAudioSource.Stop();
		Invoke("Shoot",DelayTime);
		BareSpriteRenderer.color=StopColor;
        for (int i = 0; i < Fx_AMP.Length; i++)
        {
            Fx_AMP[i].SetActive(false);
        }
	}

	public void OnDisable (){
		CancelInvoke("Shoot");
		// Cancelling both pending invokes halts the cycle; OnEnable starts it again after
		// DelayTime.
		CancelInvoke("Stop");
		if(BareClone!=null){
		LeanTween.cancel(BareClone);
		}
		MyAudioSource.Stop();
	}

	public void Shoot (){
		// Stop is scheduled first, so firing ends after ActiveTime unless an AMP trigger or a
		// disable cancels it.
		Invoke("Stop",ActiveTime);
		IsLaser=true;
		BareClone.transform.localScale=new Vector3(0,1,1);
		MyLineRenderer.material=MyMat2;
		LeanTween.scale(BareClone,new Vector3(1,1,1),ActiveTime);
		MyAudioSource.Play();
	}
	
	public void Stop (){
		Invoke("Shoot",InactiveTime);
		IsLaser=false;
		BareClone.transform.localScale=new Vector3(1,1,1);
		MyLineRenderer.material=MyMat1;
		LeanTween.scale(BareClone,new Vector3(0,1,1),InactiveTime);
		// During rest the bar shifts from GoColor to DangerColor, then snaps to StopColor on
		// completion, just as the next Shoot is due.
		LeanTween.value(BareClone,GoColor,DangerColor,InactiveTime).setOnUpdate(UpdateColor).setOnComplete(InitialiseColor);
		MyAudioSource.Stop();
	}

	public void InitialiseColor (){
		BareSpriteRenderer.color=StopColor;
	}

	public void UpdateColor (Color NewColor){
		BareSpriteRenderer.color=NewColor;
	}

	/// <summary>
	/// Unity runs this handler as a coroutine, so the AMP pause can wait AMPTime without blocking
	/// the frame.
	/// </summary>
	public IEnumerator OnTriggerEnter2D ( Collider2D coll  ){
		if(coll.gameObject.tag=="AMP") {
			foreach(var Fx in Fx_AMP){
				Fx.SetActive(true);
			}
			IsLaser=false;
			CancelInvoke("Shoot");
			CancelInvoke("Stop");
			LeanTween.cancel(BareClone);
			MyAudioSource.Stop();
			MyLineRenderer.material=MyMat1;
			BareClone.transform.localScale=new Vector3(0,1,1);
			yield return new WaitForSeconds(AMPTime);
			foreach(var Fx in Fx_AMP){
				Fx.SetActive(false);
			}
			MyAudioSource.Stop();
			BareSpriteRenderer.color=StopColor;
			// A cycle that an earlier AMP's wait resumed is dropped, so only one runs.
			CancelInvoke();
			LeanTween.cancel(BareClone);
			Shoot();
		}
	}

	public void FixedUpdate (){
		MyLineRenderer.SetPosition(0,Drone1.transform.position);
		MyLineRenderer.SetPosition(1,Drone2.transform.position);
		if(IsLaser==true){
			RaycastHit2D Ray = Physics2D.Linecast(Drone1.transform.position,Drone2.transform.position,MyLayerMask);
			if(Ray.collider!=null && Ray.collider.gameObject.tag=="Player"){
				// Clearing IsLaser stops further linecast hits until the next Shoot sets it again;
				// the hit effect is destroyed after two seconds.
				IsLaser=false;
				this.ControlSystem.Hitted();
				GameObject FX = Instantiate(Fx_Hit,Ray.point,Fx_Hit.transform.rotation);
				Destroy(FX,2);
			}
		}
	}
}
