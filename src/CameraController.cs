/*
 * Drives a third-person camera rig in LateUpdate from UserInput. jRight yaws the whole player
 * handle, and jUp accumulates a clamped pitch on the camera handle. The model's world rotation is
 * saved first and restored afterwards, so the yaw does not turn it. This object is a child of the
 * camera handle, and the main camera copies its world pose.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    UserInput pi;
    GameObject playerHandle;
    GameObject cameraHandle;
    GameObject playerModel;
    GameObject mainCamera;
    float tempEulerX;
    //冲刺时瞬移问题
    Vector3 tempModelEuler;
    Vector3 cameraDampVelocity;
    //视角移动速度
    public float horizontalSpeed = 100.0f;
    public float verticalSpeed = 90.0f;

    //摄像机角度限制
    public float AngleUP = -30.0f;
    public float AngleDown = 60.0f;

    void Awake()
    {
        // 这是一个在我们的代码中非常有用的技巧，因为仅仅让镜头 
        //锁定到屏幕并在游戏中隐藏光标来凸显游戏体验
        cameraHandle = transform.parent.gameObject;
        playerHandle = cameraHandle.transform.parent.gameObject;
        pi = playerHandle.GetComponent<UserInput>();
        //小技巧，让我们能够获取模型物体
        playerModel = playerHandle.transform.Find("Model").gameObject; ;
        //小技巧，让我们能够获取Main Camera
        mainCamera = Camera.main.gameObject;

        // Locks the cursor for mouse look.
        Cursor.lockState = CursorLockMode.Locked;
    }

    // 镜头移动
    // 受脚本执行顺序影响
    private void LateUpdate()
    {
        // 记录移动前模型返回的数值
        tempModelEuler = playerModel.transform.eulerAngles;

        // 自身旋转（左右移动）
        playerHandle.transform.Rotate(Vector3.up, pi.jRight * horizontalSpeed * Time.deltaTime);
        // 限制上下移动
        tempEulerX -= pi.jUp * verticalSpeed * Time.deltaTime;
        // With jUp 1, verticalSpeed 90 and 0.02 second frames, pitch drops 1.8 degrees per frame
        // until it stops at AngleUP, -30.
        tempEulerX = Mathf.Clamp(tempEulerX, AngleUP, AngleDown);
        cameraHandle.transform.localEulerAngles=new Vector3(tempEulerX, 0, 0);
        playerModel.transform.eulerAngles = tempModelEuler;
        mainCamera.transform.position = transform.position;
        mainCamera.transform.eulerAngles = transform.eulerAngles;
        //localEulerAngles 即物体根与物体之间的角度
        //eulerAngles 单纯是物体角度
    }
}
