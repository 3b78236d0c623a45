/*
 * A UI hub that persists across scenes: one instance on an object tagged UM finds its child
 * widgets, binds each panel from an existing child or a prefab, and loads key bindings. Each frame
 * it routes keyboard and mouse input to the panels, skills and props bar, unless a dialog or
 * transformation is in progress. It also owns the held item: the icon follows the mouse, goes back
 * to its source slot when a panel closes or Escape is pressed, and is discarded on a click outside
 * the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set only by CheckSingle; ShopPanel, ShowButton, SkillsUI and others reach panels and flags
    /// through it.
    /// </summary>
    public static UIManager _instance;
    //-----面板预制体-----
    [Header("-----面板预制体-----")]
    public GameObject bagPanelPrefab;
    public GameObject psPanelPrefab;
    public GameObject shopPanelPrefab;
    public  GameObject forgePanelPrefab;
    public  GameObject escPanelPrefab;
    public  GameObject settingPanelPrefab;
    //-----脚本-----
    [Header("-----脚本-----")]
    public BagPanel bp;
    public PlayerStatusPanel psp;
    public ShopPanel sp;
    public ForgingPanel fp;
    public ESCPanel ep;
    public SettingPanel setp;

    [SerializeField]
    public List<Panel> OPpanelList = new List<Panel>();//已打开面板列表
    public List<Panel> ALpanelList = new List<Panel>();//所有面板预制体列表
    //物品
    public ItemUI pickItem;//拿起物品
    /// <summary>
    /// The slot the held item came from; every put-back path stores the item there again.
    /// </summary>
    public SlotUI pickItemSlotUI;//拿起物品的slot

    //角色血条信
    public PlayerHealthUI playerHealthUI;
    //变身
    public bool isInTrans;
    //----键位----
    private string keyBag = "b";
    /// <summary>
    /// These are key names for Input.GetKeyDown(string), and UpdateKeyName replaces them with any
    /// PlayerPrefs overrides.
    /// </summary>
    private string keyInfo = "c";
    private string keyTask = "j";
    private string keySk1="e";
    private string keySk2="q";
    private string props01="1";
    private string props02="2";
    /// <summary>
    /// 技能ui
    /// </summary>
    public SkillsUI skill01;
    public SkillsUI skill02;
    /// <summary>
    /// 道具ui
    /// </summary>
    public PropsUI propsUI;
    /// <summary>
    /// 按键提示
    /// </summary>
    public hint hint;
    /// <summary>
    /// 正在对话？
    /// </summary>
    public bool isOnDialog;


    private Canvas canvas;
    private ToolTip toolTip;
    private GameObject staminaUI;

    //是否在提示物品信息
    bool isToolTipShow;
    //是否抓取物品
    bool isPickItem;
    public bool IsPickItem
    {
        get { return isPickItem; }
    }
    /// <summary>
    /// Order matters here. Unity defers Destroy to the end of the frame, so the rest of Awake still
    /// runs on an instance that CheckGameObject or CheckSingle rejected. The lookups need children
    /// named exactly ToolTip, StaminaUI, PickItem, HealthBar, Skill01, Skill02, Props and Hint.
    /// UpdateKeyName comes last because it writes to skill01, skill02 and propsUI.
    /// </summary>
    private void Awake()
    {
        CheckGameObject();
        CheckSingle();
        canvas = transform.GetComponent<Canvas>();
        toolTip = transform.Find("ToolTip").GetComponent<ToolTip>();
        staminaUI=transform.Find("StaminaUI").gameObject;
        pickItem = transform.Find("PickItem").GetComponent<ItemUI>();
        playerHealthUI = transform.Find("HealthBar").GetComponent<PlayerHealthUI>();
        pickItem.Hide();   
        
        //Bind名字 需完全一致
        bp = Bind<BagPanel>("BagPanel", bagPanelPrefab);
        psp = Bind<PlayerStatusPanel>("PlayerStatusPanel", psPanelPrefab);
        skill01 = transform.Find("Skill01").GetComponent<SkillsUI>();
        skill02 = transform.Find("Skill02").GetComponent<SkillsUI>();
        propsUI = transform.Find("Props").GetComponent<PropsUI>();
        hint = transform.Find("Hint").GetComponent<hint>();

        UpdateKeyName();
    }
    /// <summary>
    /// This also reads psp.playerName and initialises setp and propsUI, which relies on the
    /// bindings made in Awake.
    /// </summary>
    private void Start()
    {//若在awake中 sp会报空
        sp = Bind<ShopPanel>("ShopPanel", shopPanelPrefab);
        fp = Bind<ForgingPanel>("ForgePanel", forgePanelPrefab);
        ep = Bind<ESCPanel>("ESCPanel", escPanelPrefab);
        setp = Bind<SettingPanel>("SettingPanel", settingPanelPrefab);

        playerHealthUI.textName.text = psp.playerName.text;

        setp.Init();
        propsUI.Init();
    }
    private void Update()
    {
        // While a dialog or a transformation is active, no UI input is handled at all, not even
        // Escape.
        if (isOnDialog)
            return;
        if (isInTrans)
            return;

        // This only ever shows the stamina bar; StaminaUI hides itself again once stamina is full.
        if(psp.sm.currentStamina< psp.sm.maxStamina)
        {
            staminaUI.SetActive(true);
        }
        if(OPpanelList.Count <= 0)
        {
            HideToolTip();//没面板，隐藏提示ui          
        }
     
            
        // If the ESC panel was closed, the tooltip and every active panel in ALpanelList are
        // hidden first. In both cases a held item is put back and ep.HidePanel is called.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
             
                if (!ep.gameObject.activeSelf)//若esc没有打开
                {
                    HideToolTip();
                    foreach (var panel in ALpanelList)
                    {
                        if (panel.gameObject.activeSelf)
                        {
                            panel.HidePanel();
                        }
                    }
                }
                if (isPickItem)//拿起物品了
                {
                    //放回原来位置
                    pickItemSlotUI.StorageItem(pickItem.Item);
                    // StorageItem puts the item back in its source slot, then Amount − 1 is added
                    // to the slot's ItemUI, found even if inactive; a held stack of 5 adds 4. The
                    // bag and status keys repeat this.
                    pickItemSlotUI.GetComponentInChildren<ItemUI>(true).AddAmount(pickItem.Amount - 1, isNotProps: true);
                    isPickItem = false;
                    pickItem.Hide();
                }
                ep.HidePanel();
                 
        }
        //ESCPanel没打开或显示设置ui时
        if (!ep.gameObject.activeSelf&&!setp.gameObject.activeSelf)
        {
            //设置UI位置
            if (isPickItem)//拿着东西
            {
                ////计算鼠标相对位置
                Vector2 pos;
                // A null camera treats the canvas as screen-space overlay. The (25, −25) offset
                // puts the icon below and to the right of the cursor, so a mouse at local (100,
                // 50) places it at (125, 25).
                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out pos);
                pickItem.SetLocalPosition(pos + new Vector2(25f, -25f));
            }
            else if (isToolTipShow)//显示了提示
            {
                //计算鼠标相对位置
                Vector2 pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out pos);
                toolTip.SetLocalPosition(pos + new Vector2(25f, -25f));
            }
            //丢弃物品
            if (isPickItem && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() )
            {

                // A left click that is not over any UI element discards the whole held stack;
                // IsPointerOverGameObject keeps clicks on panels from dropping it.
                isPickItem = false;
                pickItem.Hide();
                //若道具栏的物品物品和此物品相等,背包丢物明细L301
                Item itemUse=propsUI.itemUI.Item;
                // The props bar tracks the count of its own item, so dropping 3 of the ID it shows
                // lowers its count by 3.
                if ( itemUse != null && pickItem.Item.ID == itemUse.ID)
                {
                    propsUI.itemUI.AddAmount(-pickItem.Amount, isNotProps: true);
                }
                
            }
            //原来的bag键位退出，新键位打开
            if (Input.GetKeyDown(keyBag))
            {
                // The bag's visibility is read after HidePanel, and the held item goes back to its
                // slot only when the bag ends up inactive.
                bp.HidePanel();

                if (!bp.gameObject.activeSelf)
                {
                    if (isPickItem)//拿起物品了
                    {
                        ////放回原来位置
                        pickItemSlotUI.StorageItem(pickItem.Item);
                        pickItemSlotUI.GetComponentInChildren<ItemUI>(true).AddAmount(pickItem.Amount - 1, isNotProps: true);
                        isPickItem = false;
                        pickItem.Hide();
                    }
                }          
             
             
                
            }
            if (Input.GetKeyDown(keyInfo)&&!sp.gameObject.activeSelf&&!fp.gameObject.activeSelf)//商店、锻造面板打开时不响应
            {
                // As with the bag, the held item is returned only when the status panel ends up
                // inactive.
                psp.HidePanel();

                if (!psp.gameObject.activeSelf)
                {
                    if (isPickItem)//拿起物品了
                    {
                        ////放回原来位置
                        pickItemSlotUI.StorageItem(pickItem.Item);
                        pickItemSlotUI.GetComponentInChildren<ItemUI>(true).AddAmount(pickItem.Amount - 1,  isNotProps: true);
                        isPickItem = false;
                        pickItem.Hide();
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.G) && bp.gameObject.activeSelf)
            {
                // Random.Range with ints excludes the upper bound, so the category is 1 to 4.
                int id = Random.Range(1, 5); ;
                // The ID is the category × 1000 plus an index whose range depends on the category:
                // 1–5, 1–11, 1–7 or 1–5. Category 2 with a roll of 7 gives 2007.
                switch (id)
                {
                    case 1:
                        id = id * 1000 + Random.Range(1, 6);
                        break;
                    case 2:
                        id = id * 1000 + Random.Range(1, 12); ;
                        break;
                    case 3:
                        id = id * 1000 + Random.Range(1, 8);
                        break;
                    case 4:
                        id = id * 1000 + Random.Range(1, 6);
                        break;
                }
                bp.StorageItem(id);
                // A new item with the same ID as the props bar's item raises the bar's count by 1,
                // keeping the two in step.
                Item itemUse = propsUI.itemUI.Item;
                if (itemUse != null && id == itemUse.ID)
                {
                    propsUI.itemUI.AddAmount(1, isNotProps: true);
                }
            }

            if (OPpanelList.Count <= 0)
            {
                if (Input.GetKeyDown(keySk1))
                {
                    skill01.UseSkill(1);//主角 变身
                }
                if (Input.GetKeyDown(keySk2))
                {
                    skill02.UseSkill(2);
                }
                if (Input.GetKeyDown(props01))
                {
                    propsUI.UseProps();
                }
            }
        }
    }
    

    /// <summary>
    /// Uses an existing child with exactly this name if there is one, otherwise instantiates the
    /// prefab under this transform. Either way the component is added to ALpanelList so Escape can
    /// hide it. SetParent keeps the world position, so localPosition is reset afterwards.
    /// </summary>
    T Bind<T>(string name, GameObject prefab) where T : Panel
    {
        var trans = transform.Find(name);
        if(trans == null)
        {
            //改为加载prefab
            var go = Instantiate(prefab);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            //加入所有面板预制体列表
            ALpanelList.Add(go.GetComponent<T>());
            return go.GetComponent<T>();
        }
        else {
            ALpanelList.Add(trans.GetComponent<T>());
            return trans.GetComponent<T>();
        }
          
    }
    /// <summary>
    /// The first instance on an object tagged "UM" persists across scenes. Others remove only this
    /// component, not their GameObject.
    /// </summary>
    void CheckSingle()
    {
        if (_instance == null && this.tag == "UM")
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }
    void CheckGameObject()
    {
        if (this.tag == "UM")//若是user自身创建的
            return;
        else
            Destroy(this);//否则为编辑器中添加，销毁
    }
    //显示提示
    public void ShowToolTip(string text)
    {
        // Tooltips are ignored while an item is held.
        if (isPickItem) return;
        isToolTipShow = true;
        toolTip.Show(text);
    }
    //隐藏提示
    public void HideToolTip()
    {
        isToolTipShow = false;
        toolTip.Hide();
    }
    
    //抓取物品
    public void PickUpItem(Item item, int amount)
    {
        pickItem.Show();
        pickItem.SetItem(item, amount);
        isPickItem = true;
        // This hides the tooltip widget but leaves isToolTipShow set; Update checks isPickItem
        // first, so the tooltip stops following the mouse.
        toolTip.Hide();
    }

    //移除图标物品
    public void RemoveOneItem(int amount, bool isNotProps = true)
    {
        // Subtracts from the held stack, and at zero or below the hand is emptied; for example,
        // selling all 5 of 5 clears it.
        pickItem.AddAmount(-amount, isNotProps);
        if (pickItem.Amount <= 0)
        {
            isPickItem = false;
            pickItem.Hide();
        }
    }
    //设置键盘操作
    private void UpdateKeyName()
    {
        // Each binding keeps its default unless PlayerPrefs holds an override. The skill labels
        // are shown in upper case and the props label as stored.
        if (PlayerPrefs.HasKey("bag")) keyBag = PlayerPrefs.GetString("bag");
        if (PlayerPrefs.HasKey("task")) keyTask = PlayerPrefs.GetString("task");
        if (PlayerPrefs.HasKey("info")) keyInfo = PlayerPrefs.GetString("info");
        if (PlayerPrefs.HasKey("props01")) props01 = PlayerPrefs.GetString("props01");
        if (PlayerPrefs.HasKey("props02")) props02 = PlayerPrefs.GetString("props02");
        if (PlayerPrefs.HasKey("skill01")) keySk1 = PlayerPrefs.GetString("skill01");
        if (PlayerPrefs.HasKey("skill02")) keySk2 = PlayerPrefs.GetString("skill02");

        skill01.skillbtn.text = keySk1.ToUpper();
        skill02.skillbtn.text =keySk2.ToUpper();
        propsUI.skillbtn.text = props01;
    }

    public void Back()
    {
        // Reloads the player's key bindings and this manager's own, so settings changes take
        // effect, then closes the settings and ESC panels.
        GameManager._instance.player.GetComponent<PlayerInputT>().UpdateKeyName();
        UpdateKeyName();
        //ESCPanel没打开
        setp.HidePanel();
        ep.HidePanel();
    }
}
