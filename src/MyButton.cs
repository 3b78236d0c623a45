/// <summary>
/// Turns a raw held state, passed to Tick once per frame, into per-frame button events. Every Tick
/// clears the event flags, so onPressed and onRelease are true only on the frame the state changes.
/// When their durations are nonzero, a press starts the delay timer and a release starts the
/// extension timer. isDelaying is true on the single frame the delay timer finishes while the
/// button is still held. isExtending is true on a press that arrives before the extension timer
/// runs out.
/// </summary>
public class MyButton
{
    private MyTimer extTimer = new MyTimer();
    private MyTimer delTimer = new MyTimer();

    public bool isPressing;
    public bool onPressed;
    public bool onRelease;
    public bool isExtending;
    public bool isDelaying;
    private bool curState;
    private bool lastState;

    public void Tick(bool input, float dt = 0f, float extDuration = 0f, float delDuration = 0f)
    {
        extTimer.Tick(dt);
        delTimer.Tick(dt);
        curState = input;
        isPressing = curState;
        onPressed = false;
        onRelease = false;
        isExtending = false;
        isDelaying = false;
        if (curState != lastState)
        {
            if (curState)
            {
                onPressed = true;
                if (delDuration != 0f)
                {
                    StartTimer(delTimer, delDuration);
                }
            }
            else
            {
                onRelease = true;
                if (extDuration != 0f)
                {
                    StartTimer(extTimer, extDuration);
                }
            }
        }
        lastState = curState;
        if (extTimer.state == MyTimer.State.Run && onPressed)
        {
            isExtending = true;
        }
        if (delTimer.state == MyTimer.State.Finish && isPressing)
        {
            isDelaying = true;
        }
    }

    private void StartTimer(MyTimer timer, float duration)
    {
        timer.duration = duration;
        timer.Go();
    }
}
