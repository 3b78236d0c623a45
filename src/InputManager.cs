/*
 * Returns the first KeyCode in enum order that went down this frame while any key is held,
 * otherwise KeyCode.None.
 */
using UnityEngine;

public class InputManager : Singleton<InputManager>
{
    public KeyCode GetKeyDownCode()
    {
        if (Input.anyKey)
        {
            foreach (KeyCode item in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(item))
                {
                    return item;
                }
            }
        }
        return KeyCode.None;
    }
}
