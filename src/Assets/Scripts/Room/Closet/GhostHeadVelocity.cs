/*
 * Each frame, rotates this object about z so it points from its current position back toward where
 * it was last frame.
 */
using UnityEngine;

public class GhostHeadVelocity : MonoBehaviour 
{
    Vector3 lastPosition ;
    public Transform movingObj;
    float deltaY;
    float deltaX;
	void Start () 
    {
        lastPosition = transform.position;
	}
    void Update()
    {                
        deltaX = lastPosition.x - transform.position.x;
        deltaY = lastPosition.y - transform.position.y;
        float direction ;
        // This value converts radians to degrees. With no movement, Atan2(0, 0) gives 0, so a
        // still object snaps to zero rotation.
        float degreesPerRadian = 57.29578f;
        direction = degreesPerRadian*Mathf.Atan2(deltaY,deltaX);
        lastPosition = transform.position;
        transform.localEulerAngles = new Vector3(0,0,direction);
    }
}
