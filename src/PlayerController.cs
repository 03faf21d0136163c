/*
 * Gives each player two grappling hooks, left and right, driven by the buttons P<index>Fire1 and
 * P<index>Fire2. FixedUpdate runs each hook through a small state machine. While idle, a held
 * button casts a ray along the aim set by the follow camera. Hitting any object with an
 * IHookEntity component latches onto it with an initial velocity kick split by mass. While pulling
 * and held, both ends are drawn together every step; releasing the button ends the hook. A
 * LineRenderer per hook draws the chain while a target is set.
 */
using UnityEngine;

public enum HookState
{
    HS_NONE = 0,
    HS_FIRING = 1,
    HS_PULLING = 2,
    HS_COUNT = 3
}


public enum HookSides
{
    HS_LEFT = 0,
    HS_RIGHT = 1,
    HS_COUNT = 2
}

/// <summary>
/// Anything a hook can latch onto; GameEntity and CollisionEntity implement it, and StartHook finds
/// it with GetComponent on the hit collider's object.
/// </summary>
public interface IHookEntity
{
    Vector3 GetPosition();
    void ApplyVelocity(Vector3 velocity);

    void ApplyPosition(Vector3 position);
    float GetMass();
    Rigidbody GetRigidBody();
}

public class Hook
{

    /// <summary>
    /// The constant pull is divided by each end's mass, so a 100-mass body gains 400 units/s of
    /// speed per second.
    /// </summary>
    public const float hookStrength_ = 40000.0f;

    public const float wishSpeed = 200.0f;

    public IHookEntity target_;
    /// <summary>
    /// Hit point relative to the target's position, so the chain end moves with the target.
    /// </summary>
    public Vector3 targetPosition_;
    /// <summary>
    /// Distance measured on the previous step, compared in UpdatePull to detect stretching.
    /// </summary>
    public float priorDistance_;
    public HookState hookState_;
    public string input_;
    public LineRenderer lineRenderer;
}


public class PlayerController : MonoBehaviour {
    private Rigidbody rigidbody_;
    private Hook leftHook_ = new Hook();
    private Hook rightHook_ = new Hook();

    public int myIndex;

    GameObject lineRendererGameObjectLeft;
    GameObject lineRendererGameObjectRight;

    AudioSource audioSource;
    AudioClip hookAudioClip;

    Material chainMaterial;
    Vector2 chainMaterialScale;

    void Start () {
        rigidbody_ = GetComponent<Rigidbody>();

        Debug.Log("Setting joystick indices with index: " + myIndex);

            // Button names carry the player index; for example, player 0 uses P0Fire1 and P0Fire2.
            leftHook_.input_ = "P" + myIndex + "Fire1";
            leftHook_.target_ = null;
            leftHook_.hookState_ = HookState.HS_NONE;
            rightHook_.input_ = "P" + myIndex + "Fire2";
            rightHook_.target_ = null;
            rightHook_.hookState_ = HookState.HS_NONE;
        
        lineRendererGameObjectLeft = new GameObject();
        lineRendererGameObjectRight = new GameObject();
        rightHook_.lineRenderer = lineRendererGameObjectRight.AddComponent<LineRenderer>();
        leftHook_.lineRenderer = lineRendererGameObjectLeft.AddComponent<LineRenderer>();


        audioSource = GetComponent<AudioSource>();

        hookAudioClip = Resources.Load<AudioClip>("Audio/Hook_03");

        chainMaterial = Resources.Load<Material>("Art/ChainMaterial");

        chainMaterialScale = chainMaterial.GetTextureScale("_MainTex");
    }

    void OnDestroy()
    {
        Destroy(lineRendererGameObjectLeft);
        Destroy(lineRendererGameObjectRight);
    }

    void FixedUpdate () {
        UpdateHook( ref leftHook_);
        UpdateHook(ref rightHook_);
    }

    void UpdateHook(ref Hook hook)
    {
        if (hook.target_ != null)
        {
            Debug.Log(hook.target_.ToString());
        }
        switch (hook.hookState_)
        {
            case HookState.HS_NONE:
                
                {
                    // A miss leaves the hook idle, so a held button tries again every step until a
                    // ray hits something hookable.
                    if ( ShouldHook( ref hook))
                    {
                        StartHook( ref hook );
                    }
                }
                break;
            case HookState.HS_FIRING:
                UpdateHookFire( ref hook  );
                break;
            case HookState.HS_PULLING:
                UpdatePull( ref hook );
                break;
       
        }

        // The chain is visible only while a target is set, so EndHook clearing the target hides
        // the line on the same step.
        if (hook.target_ != null)
        {
            switch (hook.hookState_)
            {
                case HookState.HS_NONE:
                    break;
                case HookState.HS_FIRING:
                    drawChain(hook);
                    break;
                case HookState.HS_PULLING:
                    drawChain(hook);
                    break;
            }
        }
        else
        {
            hideChain(hook);
        }
    }


    void hideChain(Hook hook)
    {
        hook.lineRenderer.enabled = false;


    }

    void drawChain(Hook hook)
    {
        // The chain runs from the anchor's current world position to this player.
        Vector3[] positions = new[] { hook.targetPosition_ + hook.target_.GetPosition(), transform.position };
        chainMaterial.SetTextureScale("_MainTex", Vector2.one);
        hook.lineRenderer.material = chainMaterial;
        hook.lineRenderer.SetPositions(positions);
        hook.lineRenderer.SetWidth(10.0f,10.0f);
        hook.lineRenderer.enabled = true;

    }

    bool ShouldHook(ref Hook hook)
    {
        return (Input.GetButton(hook.input_));
    }

    void StartHook(ref Hook hook)
    {
        // Turns gravity on for the player from the first hook attempt; GameManager spawns it with
        // gravity off.
        GetComponent<Rigidbody>().useGravity = true;
        GameEntity gameEntity = gameObject.GetComponent<GameEntity>();
        Ray aimingRay = new Ray(gameEntity.aimPosition_, gameEntity.aimDirection_);
        RaycastHit hit;
        if (Physics.Raycast(aimingRay, out hit))
        {
            IHookEntity hookable = hit.collider.gameObject.GetComponent<IHookEntity  >();
            if (hookable != null)
            {
                Debug.Log(hookable.ToString());
                hook.hookState_ = HookState.HS_PULLING;//change this to FIRING to slowly step out the hook from the player
                hook.target_ = hookable;
                hook.targetPosition_ = (hit.point - hookable.GetPosition());
                InitialImpact(ref hook);
            }
        }

        // The sound plays on every attempt, hit or miss.
        audioSource.PlayOneShot(hookAudioClip);
    }

    void InitialImpact(ref Hook hook)
    {
        GameEntity gameEntity = gameObject.GetComponent<GameEntity>();
        Vector3 worldTargetPosition = hook.target_.GetPosition() + hook.targetPosition_;
        Vector3 direction = worldTargetPosition - gameEntity.GetPosition();
        float distance = direction.magnitude;
        // Seeds the distance that UpdatePull compares against on its first step.
        hook.priorDistance_ = distance;
        direction.Normalize();

        float mass_a = gameEntity.GetMass();
        float mass_b = hook.target_.GetMass();

        // The lighter end gets more speed: a 100-mass player and a 500-mass CollisionEntity give
        // the player 500/600·200 ≈ 167 toward the anchor, and the target ≈ 33 back toward the
        // player.
        float amount_a_gets = (mass_b / (mass_a + mass_b)) * Hook.wishSpeed;
        float amount_b_gets = (mass_a / (mass_a + mass_b)) * Hook.wishSpeed;

        Vector3 velocity_a = amount_a_gets * direction;
        Vector3 velocity_b = (amount_b_gets * direction) * -1.0f;

        gameEntity.ApplyVelocity(velocity_a);
        hook.target_.ApplyVelocity(velocity_b);
    }

    void EndHook(ref Hook hook)
    {
        hook.target_ = null;
        Debug.Log("Jordan cancelled");
        hook.hookState_ = HookState.HS_NONE;
    }

    void UpdateHookFire(ref Hook hook)
    {
        if (!ShouldHook(ref hook))
        {
            EndHook(ref hook);
            return;
        }

        if (rightHook_.target_ != null)
        {
            hook.hookState_ = HookState.HS_PULLING;
        }
    }
    void UpdatePull(ref Hook hook)
    {
        // Letting go of the button releases the hook before any pull is applied.
        if (!ShouldHook(ref hook))
        {
            EndHook(ref hook);
            return;
        }

        Debug.Log("Jordan it pulling it pulling");
        GameEntity gameEntity = gameObject.GetComponent<GameEntity>();

        Vector3 targetWorldPosition = hook.target_.GetPosition() + hook.targetPosition_;
        Vector3 direction = targetWorldPosition - gameEntity.GetPosition();

        float mass_a = gameEntity.GetMass();
        float mass_b = hook.target_.GetMass();

        float distance = direction.magnitude;
        direction.Normalize();

        // Stretch correction: if the ends drifted apart since the last step, the growth is turned
        // back into closing speed, split by mass and scaled by 8. Two 100-mass players 3 units
        // further apart each get 1.5·8 = 12.
        if (distance > hook.priorDistance_)
        {
            float distanceToMove = (distance - hook.priorDistance_);
            float amount_a_gets = (mass_b / (mass_a + mass_b)) * distanceToMove;
            float amount_b_gets = (mass_a / (mass_a + mass_b)) * distanceToMove;

            Vector3 velocity_a = (direction * amount_a_gets) * 8.0f;
            Vector3 velocity_b = (8.0f * direction * amount_b_gets) * -1.0f;

            gameEntity.ApplyVelocity(velocity_a);
            hook.target_.ApplyVelocity(velocity_b);
        }

        // Stored every step, so the next step measures only new stretching.
        hook.priorDistance_ = distance;

        // A steady pull follows: 40000/100 = 400 per second, which is 8 per 0.02 s step for a
        // player and 1.6 for a 500-mass target.
        float force_a = Hook.hookStrength_ / mass_a;
        float force_b = Hook.hookStrength_ / mass_b;

        float velocity_a_delta = Time.deltaTime * force_a;
        float velocity_b_delta = Time.deltaTime * force_b;
        Vector3 velocity_a_full = velocity_a_delta * direction;

        Vector3 velocity_b_full = (velocity_b_delta * direction) * -1;

        gameEntity.ApplyVelocity(velocity_a_full);
        hook.target_.ApplyVelocity(velocity_b_full);
    }
}
