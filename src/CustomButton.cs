/*
 * Key-binding label. Releasing the pointer on it starts listening, and the next key press is
 * turned into a short name. That name is passed to SettingPanel.ModifySameKey, saved in
 * PlayerPrefs under the GameObject's name and shown in upper case. A mouse press while the pointer
 * is off the label cancels and restores the previous text. Key codes come from
 * InputManager.GetKeyDownCode, and currentPointAt, kept by the enter and exit handlers, tells
 * whether a click is on the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// True while waiting for a key; toggled by OnPointerUp and cleared after a key is taken.
    /// </summary>
    public bool isSelecting = false;
    public Text inputField;
    /// <summary>
    /// Label text from before listening began, restored by a cancelling click.
    /// </summary>
    public string temp;
    /// <summary>
    /// Object under the pointer as reported by OnPointerEnter, or null after exit.
    /// </summary>
    public GameObject currentPointAt;
    string text;
    void Awake()
    {
        // The label is a Text on this same object, and its gameObject is what currentPointAt is
        // compared with.
        inputField = GetComponent<Text>();
        isSelecting = false;
    }
    void Update()
    {
        if (!isSelecting)
        {
            return;
        }
        // Only a frame with a fresh press is examined; held keys do nothing.
        if (Input.anyKeyDown)
        {
            KeyCode keyCode = Singleton<InputManager>.Instance.GetKeyDownCode();
            // A mouse button pressed while the pointer is elsewhere cancels: the saved label
            // returns and nothing is stored.
            if(keyCode == KeyCode.Mouse0 || keyCode == KeyCode.Mouse1 || keyCode == KeyCode.Mouse2)
            {
                if (currentPointAt != inputField.gameObject)
                {
                    inputField.text = temp;
                    isSelecting = false;
                    return;
                }
            }
            // Alpha and Keypad digits share a name, so Keypad5 and Alpha5 both give "5".
            switch (keyCode)
            {
                // None, returned when no key was found this frame, gets a fixed label.
                case KeyCode.None:
                    text = "无";
                    break;
                case KeyCode.Backspace:
                    text = "backspace";
                    break;
                case KeyCode.Delete:
                    text = "delete";
                    break;
                case KeyCode.Tab:
                    text = "tab";
                    break;
                case KeyCode.Clear:
                    text = "clear";
                    break;
                case KeyCode.Return:
                    text = "return";
                    break;
                case KeyCode.Escape:
                    text = "escape";
                    break;
                case KeyCode.Space:
                    text = "space";
                    break;
                case KeyCode.Keypad0:
                    text = "0";
                    break;
                case KeyCode.Keypad1:
                    text = "1";
                    break;
                case KeyCode.Keypad2:
                    text = "2";
                    break;
                case KeyCode.Keypad3:
                    text = "3";
                    break;
                case KeyCode.Keypad4:
                    text = "4";
                    break;
                case KeyCode.Keypad5:
                    text = "5";
                    break;
                case KeyCode.Keypad6:
                    text = "6";
                    break;
                case KeyCode.Keypad7:
                    text = "7";
                    break;
                case KeyCode.Keypad8:
                    text = "8";
                    break;
                case KeyCode.Keypad9:
                    text = "9";
                    break;
                case KeyCode.KeypadEnter:
                    text = "enter";
                    break;
                case KeyCode.Alpha0:
                    text = "0";
                    break;
                case KeyCode.Alpha1:
                    text = "1";
                    break;
                case KeyCode.Alpha2:
                    text = "2";
                    break;
                case KeyCode.Alpha3:
                    text = "3";
                    break;
                case KeyCode.Alpha4:
                    text = "4";
                    break;
                case KeyCode.Alpha5:
                    text = "5";
                    break;
                case KeyCode.Alpha6:
                    text = "6";
                    break;
                case KeyCode.Alpha7:
                    text = "7";
                    break;
                case KeyCode.Alpha8:
                    text = "8";
                    break;
                case KeyCode.Alpha9:
                    text = "9";
                    break;
                // Letters map to lower case; KeyCode.A stores "a" and shows "A".
                case KeyCode.A:
                    text = "a";
                    break;
                case KeyCode.B:
                    text = "b";
                    break;
                case KeyCode.C:
                    text = "c";
                    break;
                case KeyCode.D:
                    text = "d";
                    break;
                case KeyCode.E:
                    text = "e";
                    break;
                case KeyCode.F:
                    text = "f";
                    break;
                case KeyCode.G:
                    text = "g";
                    break;
                case KeyCode.H:
                    text = "h";
                    break;
                case KeyCode.I:
                    text = "i";
                    break;
                case KeyCode.J:
                    text = "j";
                    break;
                case KeyCode.K:
                    text = "k";
                    break;
                case KeyCode.L:
                    text = "l";
                    break;
                case KeyCode.M:
                    text = "m";
                    break;
                case KeyCode.N:
                    text = "n";
                    break;
                case KeyCode.O:
                    text = "o";
                    break;
                case KeyCode.P:
                    text = "p";
                    break;
                case KeyCode.Q:
                    text = "q";
                    break;
                case KeyCode.R:
                    text = "r";
                    break;
                case KeyCode.S:
                    text = "s";
                    break;
                case KeyCode.T:
                    text = "t";
                    break;
                case KeyCode.U:
                    text = "u";
                    break;
                case KeyCode.V:
                    text = "v";
                    break;
                case KeyCode.W:
                    text = "w";
                    break;
                case KeyCode.X:
                    text = "x";
                    break;
                case KeyCode.Y:
                    text = "y";
                    break;
                case KeyCode.Z:
                    text = "z";
                    break;
                // Left and right modifier keys get separate names.
                case KeyCode.RightShift:
                    text = "right shift";
                    break;
                case KeyCode.LeftShift:
                    text = "left shift";
                    break;
                case KeyCode.RightControl:
                    text = "right ctrl";
                    break;
                case KeyCode.LeftControl:
                    text = "left ctrl";
                    break;
                case KeyCode.RightAlt:
                    text = "right alt";
                    break;
                case KeyCode.LeftAlt:
                    text = "left alt";
                    break;
                // Mouse buttons get fixed labels of their own.
                case KeyCode.Mouse0:
                    text = "左键";
                    break;
                case KeyCode.Mouse1:
                    text = "右键";
                    break;
                case KeyCode.Mouse2:
                    text = "中键";
                    break;
                // Any unlisted key, such as a function key, stores an empty string and empties the
                // label.
                default:
                    text = "";
                    break;
            }
            
            // ModifySameKey receives the new name before it is saved for this label.
            FindObjectOfType<SettingPanel>().ModifySameKey(text);

            // The binding is keyed by this GameObject's name, so each binding label needs a
            // distinct name.
            PlayerPrefs.SetString(gameObject.name, text);
            // The stored name stays lower case; only the display is upper case.
            inputField.text = text.ToUpper();
            // After a mouse binding, listening continues; the release of that same click reaches
            // OnPointerUp, which ends it.
            if(keyCode == KeyCode.Mouse0 || keyCode == KeyCode.Mouse1 || keyCode == KeyCode.Mouse2)
            {
                return;
            }
            isSelecting = false;
        }
    }
    /// <summary>
    /// Empty: presses are read in Update, and the toggle happens on release.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Kept so Update can tell a click on the label from a click elsewhere.
        currentPointAt = eventData.pointerEnter.gameObject;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        currentPointAt = null;
    }

    /// <summary>
    /// Each release toggles listening. When it starts, temp keeps the label shown so a cancelling
    /// click can restore it.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isSelecting)
        {
            isSelecting = false;
        }
        else
        {
            isSelecting = true;
            temp = inputField.text;
            // Cleared so no earlier key name carries into the new listening session.
            text = "";
        }
    }
}
