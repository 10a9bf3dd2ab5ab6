/*
 * Plays floating text messages one at a time. Strings are added to the static mWait queue, and
 * Update plays the next one once more than waittime seconds have passed since the last. Each
 * message reuses a pooled Text object or instantiates a copy of mPfb under the same parent. The
 * text fades out over 3 seconds while rising 80 units over 3.2 seconds, then returns to the pool
 * when the rise ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace UFramework
{
    public class WindowLiftoff : WindowBase
    {
        public GameObject mPfb;

        float HaveTime;    //累计
        public float waittime = 0.5f;   //每次播放间隔时间

        /// <summary>
        /// Static, so it is shared by every instance and can be filled without a reference to the
        /// window.
        /// </summary>
        public static Queue<string> mWait = new Queue<string>();    //消息队列
        Queue<GameObject> mQue = new Queue<GameObject>();           //对象池

        public override bool Init(params object[] parms)
        {
            base.Init(parms);

            return true;
        }

        GameObject GetEmptyObj()
        {
            if (mQue.Count > 0)
            {
                return mQue.Dequeue();
            }
            return Creat();
        }

        /// <summary>
        /// 播放一次飘字动画
        /// </summary>
        /// <param name="str"></param>
        void PlayAnimation(string str)
        {
            Text mText =  GetEmptyObj().GetComponent<Text>();
            mText.text = str;
            // Alpha is reset to 1 because pooled objects come back fully faded.
            mText.color = new Color(mText.color.r, mText.color.g, mText.color.b, 1);
            mText.transform.localPosition = Vector3.zero;

            //字体颜色更改
            DOTween.To(() => mText.color, X => mText.color = X,
            new Color(mText.color.r, mText.color.g, mText.color.b, 0), 3f);

            //飘的效果
            DOTween.To(() => mText.transform.localPosition, Y => mText.transform.localPosition = Y,
                 new Vector3(mText.transform.localPosition.x, mText.transform.localPosition.y + 80, mText.transform.localPosition.z), 3.2f).
               onComplete = () => {
                   //回调--提示消失并返回对象池
                   mQue.Enqueue(mText.gameObject);
               };

        }

        /// <summary>
        /// 创建一个飘字对象
        /// </summary>
        /// <returns></returns>
        GameObject Creat()
        {
            GameObject mobj = GameObject.Instantiate(mPfb, mPfb.transform.parent);
            mobj.SetActive(true);
            return mobj;
        }
        void Update()
        {
            HaveTime += Time.deltaTime;     //累加下一次播放时间
            // HaveTime keeps growing while the queue is empty, so a message arriving after a quiet
            // spell plays on the next frame.
            if (HaveTime > waittime && mWait.Count != 0)    //选取时间间隔 且容器中有需要播放的飘字时
            {
                PlayAnimation(mWait.Dequeue());               //播放相应的飘字
                HaveTime = 0;
            }

        }
    }
}
