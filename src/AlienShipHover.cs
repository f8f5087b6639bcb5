/*
 * Brings a ship onto the screen when the player enters its trigger, keeps it hovering above the
 * player, and flies it off at the finish line. OnTriggerEnter2D routes each tag. A Player entry
 * calls StartAttack, which slides the body to x = 0 and then turns on the emitters and starts the
 * ChangeMarge cycle. While IsOnStage is set, FixedUpdate holds the height at the player's y plus
 * Marge. Other tags swap emitter sets, pause the main emitter for AMPTime seconds, or call
 * EndAlienShip, which cancels the tweens and moves the ship 15 units left.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class AlienShipHover : MonoBehaviour
{
        public GameObject Player;
        public ControlSystem ControlSystem;

        /// <summary>
        /// Id of the height tween started in ChangeMarge, kept so EndAlienShip can cancel it.
        /// </summary>
        private int LeanTweenID1;
        private int LeanTweenID2;
        /// <summary>
        /// Vertical offset above the player's y that FixedUpdate holds; ChangeMarge tweens it to
        /// whole values from 7 to 9.
        /// </summary>
        public float Marge;
        public LeanTweenType EaseType;

        public AudioSource MyAudioSource;
        public AudioClip AlienShipIn;
        public AudioClip AlienShipOut;
        public bool AMP;
        public GameObject AMPFX;
        public float AMPTime;

        /// <summary>
        /// Gates the height tracking in FixedUpdate and keeps a second Player entry from restarting
        /// the attack.
        /// </summary>
        public bool IsOnStage;

        private Rigidbody2D RB;

        public JetpackXmlManager JetpackXmlManager;

        public GameObject MainEmitter;
        public GameObject[] FirstEmitters;
        public GameObject[] SecondEmitters;

        /// <summary>
        /// Defaults for a new component; values serialized in the Inspector replace them.
        /// </summary>
        public AlienShipHover()
        {
            Marge = 8;
            AMPTime = 4;
        }

	    // Use this for initialization
	    public virtual void Awake()
        {
                        // The body is cached because every tween callback and FixedUpdate write to
                        // it.
                        RB = GetComponent<Rigidbody2D>();
                        IsOnStage = false;
                        AMPFX.SetActive(false);
        }	





        public virtual void StartAttack()
        {
                                IsOnStage = true;
                                MyAudioSource.clip = AlienShipIn;
                                MyAudioSource.Play();
                                // The tween writes only x into RB.position, while FixedUpdate sets
                                // y; for example, from x = 14 the ship reaches 0 after 3 seconds.
                                // Emitters and the height cycle start only on arrival.
                                LeanTweenID2 = LeanTween.value(gameObject, RB.position.x, 0, 3).setEase(EaseType).setOnUpdate(
                                                               (  float NewValue  )=>{
																		Vector2 _position = RB.position;
																		_position.x = NewValue;
																		RB.position = _position;
																		}).setOnComplete(
                                                                                                                                                                                                                                                 delegate () {
																		// Integer Random.Range excludes the upper bound, so
																		// the first height change comes 20 to 39 seconds
																		// after arrival.
																		Invoke("ChangeMarge", Random.Range(20, 40));
																		MainEmitter.SetActive(true);
                                                                                                            for(int   em = 0; em < FirstEmitters.Length; em++)
                                                                                                                FirstEmitters[em].SetActive(true);})
                                .id;
        }




        public virtual void ChangeMarge()
        {
            // Goes to the new value and, with setLoopPingPong(1), back again; the later
            // setEase(easeSpring) replaces EaseType. On completion it schedules itself again, so
            // the height keeps drifting until cancelled.
            LeanTweenID1 = LeanTween.value(gameObject, Marge, Random.Range(7, 10), 3).setEase(EaseType).setOnUpdate(
                                                               (  float NewValue  )=>{
																		Marge = NewValue;
																		}).setOnComplete(
                                                              delegate () {
                                      Invoke("ChangeMarge", Random.Range(20, 40));
                })
                .setLoopPingPong(1).setEase(LeanTweenType.easeSpring).id;

        }




	    public virtual void FixedUpdate()
        {
                        // Keeps x as the tweens left it and replaces only y; for example, a player
                        // at y = 2 with Marge 8 puts the ship at y = 10.
                        if (IsOnStage)
                                RB.MovePosition(new Vector2(RB.position.x, Player.transform.position.y + Marge));
        }




        public virtual void EndAlienShip()
        {
                                LeanTween.cancel(LeanTweenID1);
                                MyAudioSource.clip = AlienShipOut;
                                MyAudioSource.Play();
                                // Cancelling every tween on this object also stops an entry slide
                                // that has not finished before the exit tween starts.
                                LeanTween.cancel(gameObject);
                                // Relative to the current x: from 0 the ship ends at -15 after 5
                                // seconds. IsOnStage stays true, so the player's height is still
                                // followed during the exit.
                                LeanTween.value(gameObject, RB.position.x, transform.position.x - 15, 5).setEase(EaseType).setOnUpdate(
                                                                                           (  float NewValue  )=>{
																		Vector2 _position = RB.position;
																		_position.x = NewValue;
																		RB.position = _position;
																		}).setOnComplete(
                                                                         delegate () {MyAudioSource.Stop();});

                                MainEmitter.SetActive(false);

        }




        /// <summary>
        /// Unity runs this handler as a coroutine, so the waits below delay only the rest of this
        /// call.
        /// </summary>
        public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
        {
                        if (coll.gameObject.tag == "Player" && !IsOnStage)
                                        StartAttack();

                        if (coll.gameObject.tag == "SpaceshipMutation" && IsOnStage)
                        {
                        for(int   em = 0; em < FirstEmitters.Length; em++)
                                FirstEmitters[em].SetActive(false);

                                yield return new WaitForSeconds(2);

                                        for(int   e = 0; e < SecondEmitters.Length; e++)
                                                SecondEmitters[e].SetActive(true);
                        }
                        if (coll.gameObject.tag == "FinishLine")
                                EndAlienShip();

                        if (coll.gameObject.tag == "AMP")
                        {
                                // For AMPTime seconds (4 by default) AMPFX replaces the main
                                // emitter, then both switch back.
                                AMP = true;
                                AMPFX.SetActive(true);
                                MainEmitter.SetActive(false);

                                yield return new WaitForSeconds(AMPTime);

                                        AMP = false;
                                        AMPFX.SetActive(false);
                                        MainEmitter.SetActive(true);
                        }
        }

}
