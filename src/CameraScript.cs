using UnityEngine;

public class CameraScript : MonoBehaviour
{

    private float cameraMovementX;
    private float velocityCamera = 4.2f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MovementCamera();
    }


    // When called then it moves the camera
    private void MovementCamera()
    {
        cameraMovementX = Input.GetAxis("Horizontal");
        // Pan speed comes from the horizontal axis, not the hero's position, so the camera can
        // drift from the hero while he is airborne or shooting.
        var cameraPosition = transform.position + new Vector3(cameraMovementX, 0, 0) * Time.deltaTime * velocityCamera;
        // Left bound: reaching x below -11 also snaps y to 0 and z to -10.
        if (cameraPosition.x < -11)
        {
            cameraPosition = new Vector3(-11,0,-10);
        }
        transform.position = cameraPosition;
    }
}
