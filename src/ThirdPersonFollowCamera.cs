/*
 * Keeps one player's camera 40.5 units behind its entity along the facing and aimed at it, then
 * slides it 30 units right and 20 up without re-aiming. It publishes the camera's forward and a
 * point 60 units ahead as the entity's hook aim ray.
 */
using UnityEngine;

public class ThirdPersonFollowCamera : MonoBehaviour {

    public int myIndex;
    public GameManager gameManager;
    public GameEntity myGameEntity;

    static float offset = 40.5f;

    void Start () {
	
	}

	void Update () {
        Vector3 right = Vector3.Cross(Vector3.up, myGameEntity.GetFacing() );
        Vector3 up = Vector3.Cross(myGameEntity.GetFacing(), right);
        transform.position = myGameEntity.transform.position - offset * myGameEntity.GetFacing();
        Quaternion q = Quaternion.LookRotation(myGameEntity.transform.position - transform.position);
        transform.rotation = q;
        
        transform.position += (right * 30.0f);
        transform.position += (up * 20.0f);
        
        myGameEntity.aimDirection_ = transform.forward;
        myGameEntity.aimPosition_ = transform.position + (transform.forward * 60.0f);
	}
}
