namespace EVL.Views
{
    /// <summary>
    /// Mode of the henchman detail panel: Active pages through the henchmen in spots, Disable
    /// through the owned ones without a spot.
    /// </summary>
    public enum HenchmanDetail
    {
        Active,
        Disable
    }

    /// <summary>
    /// Why the earn panel shows a currency; Others is any gain without a panel of its own.
    /// </summary>
    public enum EarnType
    {
        Others
    }
}
