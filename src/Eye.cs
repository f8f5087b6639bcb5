using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Turret that turns toward the player while in range and fires on a fixed interval unless AMP is
/// active.
/// </summary>
[Serializable]
public class Eye : MonoBehaviour
{
	public GameObject Player;
	
	public GameObject en;

	public GameObject LensPos;

	// type of easing
	public LeanTweenType EaseType;

	// Fx when the AMP is on
	public GameObject Fx_AMP;

	// Firing tempo
	public float TimeIntervalBetweenShoots = 1;

	// the masssss of bullets
	public float ProjectileMass;

	// bullet on time
	public float ProjectileLifeTime;

	// the kind of bullet we're fireing
	public GameObject Projectile;

	// if the plater is near the eye
	public bool Trigerred;

	// see if the ap is activited
	private bool IsAMP;

	// duration of the AMP
	public float AMPTime = 4;

	// speed of Bullet
	[NonSerialized]
	public static double ProjectileSpeed;

	// the bullet on the screen
    private GameObject ProjectileClone;

	public GameObject FocusErea;

	public JetpackXmlManager JetpackXmlManager;

	// Use this for initialization
	public virtual void Start()
	{
		Trigerred = false;
		Fx_AMP.SetActive(false);
		// Keeps the focus area's colour but sets alpha to 0, so it starts hidden and fades in on
		// detection.
		FocusErea.GetComponent<SpriteRenderer>().color = new Color(FocusErea.GetComponent<SpriteRenderer>().color.r, FocusErea.GetComponent<SpriteRenderer>().color.g, FocusErea.GetComponent<SpriteRenderer>().color.b, 0);
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (Trigerred) {
			Vector3 difference = Player.transform.position - en.transform.position;
			// Atan2 gives the angle from the x axis. Example: player straight above gives 90 + 90
			// = 180 degrees.
			float rotateDegree = Mathf.Atan2 (difference.y, difference.x) * (180 / Mathf.PI) + 90;
			en.transform.rotation = Quaternion.Euler (new Vector3(0f, 0f, rotateDegree));
		}
	}

	//very basic colliders at the moment
	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if ((coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting") || coll.gameObject.tag == "Sweeping")
		{
			LeanTween.alpha(FocusErea, 1, 0.5f);
			Trigerred = true;
			// While AMP is active, entering only marks detection; the AMP coroutine restarts
			// firing when it ends.
			if(!IsAMP)InvokeRepeating("Sendprojectile", 0.3f, TimeIntervalBetweenShoots);
		}
		if (coll.gameObject.tag == "AMP")
		{
			this.Fx_AMP.SetActive(true);
			CancelInvoke("Sendprojectile");
			this.IsAMP = true;
			// Unity runs this handler as a coroutine; after the wait, firing resumes at once only
			// if the player is still in range.
			yield return new WaitForSeconds(this.AMPTime);
			IsAMP = false;
			if(Trigerred)InvokeRepeating("Sendprojectile", 0, TimeIntervalBetweenShoots);
			this.Fx_AMP.SetActive(false);
		}
	}

	public virtual void OnTriggerExit2D(Collider2D coll)
	{
		if ((coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting") || coll.gameObject.tag == "Sweeping")
		{
			LeanTween.alpha(FocusErea, 0, 0.5f);
			Trigerred = false;
			// Leaving range stops firing but does not end an AMP already running.
			CancelInvoke("Sendprojectile");
		}
	}

	//send/fire projetile to the player
	public virtual void Sendprojectile() 
	{
	
		this.ProjectileClone = Instantiate(Projectile, this.LensPos.transform.position, this.LensPos.transform.rotation);
		this.ProjectileClone.GetComponent<ProjectileCollision>().LifeTime = this.ProjectileLifeTime;
		// Mass is a tenth of the set value, e.g. 5 gives 0.5.
		this.ProjectileClone.GetComponent<Rigidbody2D>().mass = this.ProjectileMass / 10;
		this.ProjectileClone.SetActive(true);
	}
}
