using UnityEngine;

public class InputAI : UserInput
{
    // Update is called once per frame
    void Update()
    {
        // Every frame movement is cleared and attack held true, so the actor stands and attacks
        // all the time.
        base.dUp = 0;
        base.dRight = 0;
        base.attack = true;
    }
}
