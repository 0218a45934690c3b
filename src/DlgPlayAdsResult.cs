/// <summary>
/// 广告播放结果回调
/// </summary>
public delegate void DlgPlayAdsResult(EAdFinishState state);
