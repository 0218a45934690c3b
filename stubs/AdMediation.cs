// Stand-in for the almeza_ad ad-mediation library that AdLauncher and AdStageU3D are written
// against: a small working replacement. Stages are appended and initialised; a fetch asks them in
// turn, plays when asked and one has an ad, and calls the fail callback when none has.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace almeza_ad
{
    public enum EAdType { e_canStopAble, e_canNotStopAble }
    public enum EPlayResult { e_complete, e_skip, e_problem }

    public delegate void DlgGetAd(bool isSuccess, bool isNeedPlay);
    public delegate void DlgPlayAd(EPlayResult result);

    public abstract class AdStage : MonoBehaviour
    {
        public abstract string getStageName();
        public abstract bool init();
        public abstract bool isPlayable(EAdType adType);
        public abstract void getAd(EAdType adType, DlgGetAd getAdCallback, bool isNeedPlay);
        public abstract void playAd(EAdType adType, DlgPlayAd playAdCompleteCallback);
    }

    public class AdMng
    {
        static AdMng s_instance;
        public static AdMng Instence { get { return s_instance ?? (s_instance = new AdMng()); } }
        public static void Reset() { s_instance = null; }

        readonly List<AdStage> m_stages = new List<AdStage>();

        public void appendAdInst(AdStage stage)
        {
            if (stage.init()) m_stages.Add(stage);
        }

        public void startGetAd(EAdType adType, bool isNeedPlay, DlgPlayAd playCallback, Action failCallback)
        {
            Ask(0, adType, isNeedPlay, playCallback, failCallback);
        }

        void Ask(int index, EAdType adType, bool isNeedPlay, DlgPlayAd playCallback, Action failCallback)
        {
            if (index >= m_stages.Count)
            {
                if (failCallback != null) failCallback();
                return;
            }
            AdStage stage = m_stages[index];
            stage.getAd(adType, (ok, needPlay) =>
            {
                if (!ok) Ask(index + 1, adType, isNeedPlay, playCallback, failCallback);
                else if (needPlay) stage.playAd(adType, playCallback);
            }, isNeedPlay);
        }

        public bool isPlayable(EAdType adType)
        {
            return m_stages.Exists(s => s.isPlayable(adType));
        }

        public void playAd(EAdType adType, DlgPlayAd playCallback)
        {
            AdStage stage = m_stages.Find(s => s.isPlayable(adType));
            if (stage != null) stage.playAd(adType, playCallback);
        }
    }
}
