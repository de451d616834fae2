/// <summary>
/// The player's skins.
/// </summary>
public class CustomizeAbillity : CustomAbillity<Customizable>
{
    public Customizable[] customizable;

    protected override Customizable[] Entries
    {
        get { return this.customizable; }
    }
}
