/*
 * A player-controlled ship that turns from its own input axes, drifts on velocity given by hooks,
 * and dies on any collision. Die spends one life in the shared LivesUI array, plays blood and
 * sound, and starts a three-second wait. FixedUpdate then asks GameManager to spawn a fresh entity
 * at the same index if lives remain, and destroys this one. OnDestroy tears down the follow camera
 * and blood effect made for it. The camera writes aimDirection_ and aimPosition_, which
 * PlayerController reads when firing hooks.
 */
using UnityEngine;

public class GameEntity : MonoBehaviour, IHookEntity{

    int health = 0;
    int maxHealth = 5;
    public LivesUI livesuiScript;

    public float turnSpeed = 180.0f;
    float mass = 100.0f;

    Vector3 velocity_ = new Vector3();
    Vector3 facing_ = new Vector3();

    public Vector3 aimDirection_;
    public Vector3 aimPosition_;

    public int myIndex;
    public GameManager GameManagerScript;

    AudioClip deathAudioClip;
    AudioSource audioSource;

    internal GameObject cameraGameObject;

    bool shouldDestroyIn3Seconds = false;
    float destroy3SecondsFrom = 0;

    GameObject bloodEffectsGameObject;
    bool isDead = false;

	void Start () {
        health = maxHealth;
        velocity_ = Vector3.zero;
        facing_ = Vector3.forward;
        livesuiScript = GameObject.Find("UI Canvas").GetComponent<LivesUI>();

        audioSource = GetComponent<AudioSource>();

        deathAudioClip = Resources.Load<AudioClip>("Audio/Death_02");
        bloodEffectsGameObject = Instantiate(Resources.Load("Prefabs/BloodEffect")) as GameObject;
    }

    void FixedUpdate()
    {
        if (shouldDestroyIn3Seconds)
        {
            if (Time.timeSinceLevelLoad - destroy3SecondsFrom > 3.0f)
            {
                Debug.Log("Its been 3 seconds??");
                shouldDestroyIn3Seconds = false;

                // Die has already decremented this index's lives, so losing the last life leaves
                // zero here and no respawn happens.
                if ((livesuiScript.lives[myIndex]) > 0)
                {
                    GameManagerScript.createPlayer(myIndex);
                }

                Destroy(gameObject);
            }
        }

        if (shouldDestroyIn3Seconds)
        {
            return;
        }

        // While dead, motion, turning and the restart button are all skipped until the object is
        // destroyed.
        if (isDead)
        {
            return;
        }

        transform.position += velocity_ * Time.deltaTime;
        // Damping: each step keeps (1 - deltaTime) of the speed, so at a 0.02 s step 98% remains
        // and drift dies out with no other friction.
        velocity_ *= (1.0f - Time.deltaTime);

        UpdateFacing();

        //DruButton restarts the scene
        if (Input.GetButton("DruButton"))
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    void UpdateFacing()
    {
        // The axes are rebuilt from the current facing every step, so yaw and pitch turn about the
        // ship's own axes; with facing (0,0,1), right comes out as (-1,0,0). A full axis held for
        // one second turns 180 degrees.
        Vector3 right = Vector3.Cross(facing_, Vector3.up);
        Vector3 up = Vector3.Cross(facing_, right);

        //turning
        float wishRight = Input.GetAxis("P" + myIndex +"Right") * turnSpeed * Time.deltaTime;
        Quaternion q = Quaternion.AngleAxis( wishRight, up );
        facing_ = q * facing_;

        float wishUp = Input.GetAxis("P" + myIndex + "Up") * turnSpeed * Time.deltaTime ;
        q = Quaternion.AngleAxis(wishUp, right);
        facing_ = q * facing_;
    }

    void TakeDamage(int amount)
    {
        health -= amount;
        Debug.Log("Took Damage: " + amount + " health is now: " + health);
        if (health <= 0)
        {
            Die();
        }
    }

    void OnDestroy()
    {
        // Strips every component except Transform and Crosshair, then removes the camera and blood
        // objects that GameManager and Start created for this entity alone.
        foreach (Component c in gameObject.GetComponents<Component>())
        {
            if (!(c is Transform) && !(c is Crosshair))
            {
                Destroy(c);
            }
        }
        if(cameraGameObject != null)
        {
            Destroy(cameraGameObject.GetComponent<ThirdPersonFollowCamera>());
            Destroy(cameraGameObject);
        }
        
        if (bloodEffectsGameObject != null)
        {
            Destroy(bloodEffectsGameObject.GetComponent<ParticleSystem>());
            Destroy(bloodEffectsGameObject);
        }
    }

    void DestroyIn3Seconds()
    {
        shouldDestroyIn3Seconds = true;

        destroy3SecondsFrom = Time.timeSinceLevelLoad;
    }

    public void Die()
    {
        // Guards against several collisions in one death, so each death costs exactly one life.
        if (isDead)
        {
            return;
        }

        bloodEffectsGameObject.transform.position = transform.position;

        bloodEffectsGameObject.GetComponent<ParticleSystem>().Play();
        audioSource.PlayOneShot (deathAudioClip);
        DestroyIn3Seconds();
        isDead=true;
        Debug.Log("Player: " + (myIndex + 1) + " losing a life");
        livesuiScript.lives[myIndex]--;
    }


    void OnCollisionEnter(Collision coll)
    {
        {
            Die();
        }
    }

    #region IHookEntity
    public Vector3 GetFacing()
    {
        return facing_;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public float GetMass()
    {
        return mass;
    }

    public void ApplyVelocity(Vector3 velocity)
    {
        velocity_ = velocity_ + velocity;
    }

    public Rigidbody GetRigidBody()
    {
        return gameObject.GetComponent<Rigidbody>();
    }

    public void ApplyPosition(Vector3 position)
    {
        transform.position = transform.position + position;
    }
    #endregion
}
