/*
 * Gives an actor a world-space health bar with two fills. The main fill jumps to the new health
 * fraction when ActorManager reports a hit, and a second fill eases toward it each frame. The bar
 * is created under a world-space canvas on enable, follows healthBarPoint, faces the camera, and
 * is shown only when the camera is within 10 units. When health reaches zero, the bar is destroyed
 * one second later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 血条条，显示与处理
/// </summary>
public class HealthBarUI : MonoBehaviour
{
    public GameObject healthUIPrefab;//血条UI

    public Transform healthBarPoint;//血条显示位置

    public float width;//血条UI的宽度
    public float height;//血条UI的高度

    public bool isShow;//是否显示血条
    public float ShowTimer;//血条显示秒数

    /// <summary>
    /// Fraction of health left, from 0 to 1; it stays 1 until the first hit.
    /// </summary>
    float value = 1;//控制第一个血条 动态的向第二个条接近

    Image changeSlider;//第一个条（动态血条），没有主动改变，跟着主血条跑就行
    Image healthSlider;//第二个条（主血条）
    Transform uiBar;//血条ui的transform

    Transform cameraPoint;//镜头Transfrom

    ActorManager ac;//角色身上的数据管理器--ActorManager

    void Awake()
    {
        // 获取数据管理器脚本
        ac = GetComponent<ActorManager>();
        // 与数据管理器绑定委托事件
        ac.UpdateHealthBarOnAttack += UpdateHealthBar;
    }

    void OnEnable()
    {
        // 获取镜头（camera）的Transfrom
        cameraPoint = Camera.main.transform;

        // 找到游戏场景中所有Canvas对应的Transform
        foreach (Canvas canvas in FindObjectsOfType<Canvas>())
        {
            // 判断Canvas的renderMode是否为WorldSpace
            if(canvas.renderMode == RenderMode.WorldSpace)
            {
                // 如果当前的Canvas.renderMode为WorldSpace，就实例化血条UI
                // A bar from an earlier enable or another world-space canvas is replaced, not left behind.
                if (uiBar != null)
                {
                    Destroy(uiBar.gameObject);
                }
                // With several world-space canvases, each new bar replaces the previous one, so
                // only the last canvas found keeps a bar.
                uiBar = Instantiate(healthUIPrefab,canvas.transform).transform;
                uiBar.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
                // 获取血条ui的两个image
                changeSlider = uiBar.GetChild(0).GetComponent<Image>();
                healthSlider = uiBar.GetChild(1).GetComponent<Image>();
                
                // The initial visibility comes from isShow, but LateUpdate recomputes it from
                // camera distance on the next frame.
                uiBar.gameObject.SetActive(isShow);
            }
        }
    }

    void LateUpdate()
    {
        // After Clear destroys the bar, Unity's equality check treats it as null, so this block
        // stops running. The easing fill closes 10% of the remaining gap each frame: going from 1
        // toward 0.5, it reads 0.95, then 0.905.
        if(uiBar != null)
        {
            // 每帧动态显示的image接近另一个image
            changeSlider.fillAmount = Mathf.Lerp(changeSlider.fillAmount,value,0.1f);

            // 如果UI与镜头的距离小于10，就显示血条
            if(Vector3.Distance(uiBar.position,cameraPoint.position) < 10)
            {
                isShow = true;
            }
            else
            {
                isShow = false;
            }

            uiBar.gameObject.SetActive(isShow);

            uiBar.position = healthBarPoint.position;//将血条ui的Transform对齐到绑定在角色身上的healthBarPoint的Transfrom
            uiBar.forward = -cameraPoint.forward;//让血条ui一直正对镜头
        }
        
    }

    // 血条值的处理与显示
    void UpdateHealthBar(float currentHP,float maxHP)
    {
        // 当角色血量小于0时，加延时，摧毁ui
        if(currentHP <= 0)
        {
            // The bar still updates for this hit; Clear runs one second later.
            Invoke("Clear",1f);

        }
        // Float division: 30 of 120 HP gives 0.25. The main fill takes this at once, and the
        // easing fill catches up in LateUpdate.
        value = currentHP / maxHP;

        healthSlider.fillAmount = value;//更新血条，更新了这里就是更新主血条
    }

    void Clear()
    {
        Destroy(uiBar.gameObject);
    }
}
