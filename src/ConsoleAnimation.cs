/// <summary>
/// Animation that completes instantly: startAnimation calls the stored end callback at once, while
/// addScoreSolver adds up solver score.
/// </summary>
public class ConsoleAnimation : AnimationInterface
{
  private CallbackVoid on_end;
  public int score;

  public void resetScore () {
    score = 0;
  }

  public override void setAnimationEndCallback (CallbackVoid callback)
  {
    on_end = callback;
  }

  public override void startAnimation ()
  {
    on_end ();
  }
  public override void addScoreSolver (int score)
  {
    this.score += score;
  }
}
