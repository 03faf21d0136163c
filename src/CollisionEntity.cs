/*
 * A hookable object with a fixed mass of 500 that moves only through hook calls: ApplyVelocity
 * adds to a stored velocity, which FixedUpdate applies to the transform and then decays.
 */
using UnityEngine;

 public class CollisionEntity : MonoBehaviour, IHookEntity{

    Vector3 velocity_ = new Vector3();
    float mass_ = 500.0f;

     

    void Start()
    {
    }

    void FixedUpdate()
    {
        transform.position += velocity_ * Time.deltaTime;
        // Keeps (1 - deltaTime) of the velocity each step, so at a 0.02 s step 98% remains.
        velocity_ *= (1.0f - Time.deltaTime);
    }


    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public float GetMass()
    {
       
        return mass_;
    }

    public void ApplyVelocity(Vector3 velocity)
    {
        velocity_ += velocity;
    }

    public Rigidbody GetRigidBody()
    {
        return gameObject.GetComponent<Rigidbody>();
    }

    public void ApplyPosition(Vector3 position)
    {
        transform.position += position;
    }

}
