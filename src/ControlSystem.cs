/*
 * Drives the player's jetpack: Start fixes a respawn point and turns the game on, and FixedUpdate
 * turns the boost input and steering into a set velocity while burning energy units. Hitted ends a
 * run: it spends an active shield if there is one, else freezes the player, takes a life, saves
 * and shows the Death menu, whose Resume undoes the freeze. IsGameOn and IsHitted are shared with
 * Death and gate all movement.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlSystem : MonoBehaviour
{
    public Rigidbody2D RB;
    public Animator MyAnimator;
    public GameObject PlayerCollision;
    public Death Death;
    public Transform RespawnPoint;
    public bool IsGameOn;
    public bool IsBoost;
    public bool IsHitted;
    public float Altitude;
    public float SpringForce;
    public float ClimbSpeed = 4;
    public float SideSpeed = 8;
    public float BoostFactor = 2;
    public float BoostBurn = 5;
    public Static Static;
    public SetTransmitedInfo SetTransmitedInfo;
    public JetpackSettings JetpackSettings;
    public ShieldSystem ShieldSystem;
    public JetpackXmlManager JetpackXmlManager;
    private float Burned;

    public virtual void Start()
    {
        // With no respawn point set, the spot where the player starts becomes the respawn point.
        if (RespawnPoint == null)
        {
            RespawnPoint = new GameObject("StartPoint").transform;
            RespawnPoint.position = transform.position;
        }
        SetTransmitedInfo.SetInfo();
        StartCoroutine(JetpackSettings.PlayerSound());
        IsGameOn = true;
    }

    public virtual void FixedUpdate()
    {
        // Worked out before the IsGameOn check, so that an active boost is stopped once the game
        // is off. Boosting also needs at least one energy unit.
        bool boost = IsGameOn && Input.GetButton("Boost") && JetpackXmlManager.JetpackDB.Energy.EnergyUnits > 0;
        if (boost != IsBoost)
        {
            IsBoost = boost;
            if (IsBoost) JetpackSettings.BoostUseStart();
            else JetpackSettings.BoostUseStop();
        }
        if (!IsGameOn) return;
        // With tilt on, the device's sideways acceleration steers; otherwise the Horizontal axis
        // does.
        float steer = Static.IsTilt ? Input.acceleration.x : Input.GetAxis("Horizontal");
        // The climb is a speed, not a force, so gravity and drag only trim it.
        RB.velocity = new Vector2(steer * SideSpeed, SpringForce * ClimbSpeed * (IsBoost ? BoostFactor : 1));
        if (IsBoost)
        {
            // Fractions carry over between steps: at 5 units per second and a 0.02 s step, each
            // step adds 0.1, so one unit is spent every tenth step.
            Burned += BoostBurn * Time.deltaTime;
            int spent = (int)Burned;
            Burned -= spent;
            JetpackXmlManager.JetpackDB.Energy.EnergyUnits = Mathf.Max(0, JetpackXmlManager.JetpackDB.Energy.EnergyUnits - spent);
        }
        // Height as a percentage of FinishLine: y 25 with FinishLine 50 gives 50.
        Altitude = transform.position.y / Static.FinishLine * 100;
    }

    public virtual void Hitted()
    {
        // Further hits are ignored until Death.Resume clears IsHitted.
        if (IsHitted) return;
        // A shield takes the whole hit, and no life is lost.
        if (ShieldSystem != null && ShieldSystem.IsShield)
        {
            ShieldSystem.ShieldOff();
            return;
        }
        IsHitted = true;
        IsGameOn = false;
        if (IsBoost)
        {
            IsBoost = false;
            JetpackSettings.BoostUseStop();
        }
        RB.velocity = Vector2.zero;
        RB.isKinematic = true;
        MyAnimator.enabled = false;
        // Lives are not clamped here; Death.Resume treats zero or fewer as out, except in the
        // Tutorial.
        JetpackXmlManager.JetpackDB.Lives.NumberOfLives--;
        JetpackXmlManager.Save();
        Death.gameObject.SetActive(true);
    }
}
