/*
 * Keeps the main camera behind or in front of a target. Each LateUpdate eases the camera's
 * position toward a point offset in the target's local space, eases its rotation toward facing the
 * target, and then applies any pending shake. It does nothing while the game is paused or _canMove
 * is false, which CameraCinematic sets while it owns the camera. setCameraShakeImpulseValue sets
 * the shake strength, which then decays on its own.
 */
using UnityEngine;
using System.Collections;
using System;

public enum CameraType
{
    CameraStart,
    CameraClear,
    CameraNameplateDie,
    CameraObstacleDie,
    CameraRotaion,
    CameraObstacle,
    // 여러가지 카메라 연출
};

public class CameraController : MonoBehaviour
{
    public float distance = 11.0f;
    public float height = 3.5f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
    public bool dampPosition = true;
    public bool followBehind = true;
    public float rotationDamping = 10.0f;

    public Transform target;
    
    public float width = 0.0f;  
    public float angle_offset_x = 0.0f;
    public float angle_offset_y = 0.0f;
    public float angle_offset_z = 0.0f;

    public Transform startPosition;
    Vector3 vVelocity = new Vector3(0.5f, 0.5f, 0.5f);
    Vector3 vNewPos = Vector3.zero;

    [HideInInspector]
    public bool _canMove = true;

    private int iCameraState;
    private float fCamShakeImpulse;
    
    void Awake()
    {
        instance = this;
        cam = Camera.main;
    }

    void Start()
    {
        iCameraState = 0;    // initial camera setting
        fCamShakeImpulse = 0.0f;

        launchGame();
	}

    IEnumerator PlayChange()
    {
        yield return new WaitForSeconds(6.0f);
        iCameraState = 1;
    }

    public void launchGame()
    {
        iCameraState = 0;    // initial camera setting
        
	}

    void LateUpdate()
    {
        if (InGameManager.instance.IsGamePaused() || !_canMove)
            return;
        
        CameraMain();
    }
        
    Vector3 TransformNormal(Vector3 normal, Matrix4x4 matrix)
    {
        Vector3 normalT;
        normalT = new Vector3();

        // Each vector is one row of the matrix's upper 3x3, so the three dot products multiply
        // that block by normal and ignore translation.
        Vector3 col0 = new Vector3(matrix.m00, matrix.m01, matrix.m02);
        Vector3 col1 = new Vector3(matrix.m10, matrix.m11, matrix.m12);
        Vector3 col2 = new Vector3(matrix.m20, matrix.m21, matrix.m22);

        normalT.x = Vector3.Dot(normal, col0);    // multiply by the x column.

        normalT.y = Vector3.Dot(normal, col1);    // multiply by the y column.

        normalT.z = Vector3.Dot(normal, col2);    // multiply by the z column.

        return normalT;
    }

    void CameraMain()
    {
        Vector3 wantedPosition;

        // The offset is in target space (width sideways, height up, distance back or forward), so
        // the camera follows the target's turns.
        if (followBehind)
            wantedPosition = target.TransformPoint(width, height, -distance);
        else
            wantedPosition = target.TransformPoint(width, height, distance);

        // Lerping by frame time times damping closes a fraction of the gap each frame; with
        // damping 5 at 0.02 s that is 10%.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
        if (smoothRotation)
        {
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            wantedRotation *= Quaternion.Euler(angle_offset_x, angle_offset_y, angle_offset_z);

            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.LookAt(target, target.up);
        }

        // Shake is applied after the lerp, so the next frame eases back from the shaken position.
        if (fCamShakeImpulse > 0.0f)
        {
            shakeCamera();
        }

        Camera.main.farClipPlane = 150;
    }

    Vector3 rotateAlongY(Vector3 inputVector, float angletoRotate)
    {
        Vector3 outVector = Vector3.zero;

        // Dividing degrees by 57.3 approximates 180/pi; the vector is then rotated in the XZ plane
        // by the negated angle, and y is left 0. Example: (1,0,0) at 90 gives about (0,0,-1).
        angletoRotate = angletoRotate / 57.3f;

        outVector.x = Mathf.Cos(-angletoRotate) * inputVector.x - Mathf.Sin(-angletoRotate) * inputVector.z;
        outVector.z = Mathf.Sin(-angletoRotate) * inputVector.x + Mathf.Cos(-angletoRotate) * inputVector.z;

        return outVector;
    }

    // iShakeType 1: hit by obstacle,   2: jump-jump-down making earth quake,    3: big gotcha
    public void setCameraShakeImpulseValue(int iShakeValue)
    {
        // Values outside 1 to 5 leave the current impulse unchanged.
        if (iShakeValue == 1)
        {
            // the case of hit by obstacle
            fCamShakeImpulse = 0.2f;
        }
        else if (iShakeValue == 2)
        {
            // the case of jump-jump-down making earth quake
            fCamShakeImpulse = 2.0f;
        }
        else if (iShakeValue == 3)
        {
            // the case of big gotcha
            fCamShakeImpulse = 1.3f;
        }
        else if (iShakeValue == 4)
        {
            fCamShakeImpulse = 1.5f;
        }
        else if (iShakeValue == 5)
        {
            fCamShakeImpulse = 1.3f;
        }
    }

    void shakeCamera()
    {
        transform.position += new Vector3(0, UnityEngine.Random.Range(-fCamShakeImpulse, fCamShakeImpulse), 0);
        // Each frame the impulse shrinks by 4 times frame time of its own value, so 2.0 at 0.02 s
        // becomes 1.84. Once below 0.1 it snaps to 0 and the shake ends, after about 36 such
        // frames from 2.0.
        fCamShakeImpulse -= Time.deltaTime * fCamShakeImpulse * 4.0f;
        if (fCamShakeImpulse < 0.1f)
        {
            fCamShakeImpulse = 0.0f;
        }
    }

    void zoomTr()
    {
        Vector3 pos = cam.transform.position;
        fov = cam.fieldOfView;
        // Camera distance at which the field of view spans viewWidth: with fov 60 and width 10, 10
        // / (2 tan 30°) is about 8.66, so z is set to -8.66. It overwrites the distance that
        // CameraMain uses.
        distance = viewWidth / (2 * Mathf.Tan(0.5f * fov * Mathf.Deg2Rad));
        pos.z = -Mathf.Abs(distance);
        cam.transform.position = pos;
    }

    float fov = 60.0f;
    float viewWidth = 10.0f;              // 2D viewing width
    public static CameraController instance;
    Camera cam;
}
