/// <summary>
/// Five outcomes that a DlgPlayAdsResult callback can receive.
/// </summary>
public enum EAdFinishState
{
    e_complete,
    e_skip,
    e_problem,
    e_notads,
    e_notnetwork,
}
