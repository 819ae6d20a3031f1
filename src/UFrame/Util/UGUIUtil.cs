/*
 * Bounces a pressed button with a DOTween punch-scale, setting its scale to one before the tween
 * and again on completion so it always ends at normal size.
 */
using DG.Tweening;
using UnityEngine;

namespace UFrame.Util
{
    public static class UGUIUtil
    {
        /// <summary>
        /// 按钮被按下时弹一下 (缩放回弹)，结束后恢复原大
        /// </summary>
        public static void BtnScaleAnim(GameObject btn)
        {
            Transform trans = btn.transform;
            trans.localScale = Vector3.one;
            trans.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.2f, 10, 1).OnComplete(() =>
            {
                trans.localScale = Vector3.one;
            });
        }
    }
}
