namespace VelviVia;

/// <summary>
/// The grower of a card farm, as the farm names it.
/// </summary>
public class Vyg2Grower
{
    public Vyg2Grower(string suid, string name)
    {
        SUID = suid;
        Name = name;
    }

    public string SUID { get; }

    public string Name { get; }
}
