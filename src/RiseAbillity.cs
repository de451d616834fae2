/// <summary>
/// The player's rises, bought in order. The selected rise picks the mission.
/// </summary>
public class RiseAbillity : CustomAbillity<Riseizable>
{
    public static int count;

    public Riseizable[] riseizable;

    protected override Riseizable[] Entries
    {
        get { return this.riseizable; }
    }

    /// <summary>
    /// Only the first rise stays bought, and it is selected.
    /// </summary>
    public void ResetRise()
    {
        for (int i = 1; i < this.riseizable.Length; i++)
        {
            base.SetBought(i, false);
        }
        base.SetCustom(0);
    }
}
