/// <summary>
/// Run adds each Tick's dt until elapsed time reaches duration, then reports Finish for exactly one
/// Tick before falling back to Idle; Go restarts from zero.
/// </summary>
public class MyTimer
{
    public enum State
    {
        Idle,
        Run,
        Finish
    }

    public float duration = 1f;
    public State state;
    private float elapseTimer;

    public void Tick(float dt)
    {
        switch (state)
        {
            case State.Idle:
                break;
            case State.Run:
                elapseTimer += dt;
                if (elapseTimer >= duration)
                {
                    state = State.Finish;
                }
                break;
            case State.Finish:
                state = State.Idle;
                break;
        }
    }

    public void Go()
    {
        elapseTimer = 0f;
        state = State.Run;
    }
}
