/*
 * Drives a shop's Animator through bool parameters chosen by the ShopType given at construction.
 * InitializeAnim turns on the shop's own state flag. KickUpdateItems is a coroutine sequence: it
 * turns the type's loading flag on, runs the caller's first action, waits one second, turns the
 * flag off, waits half a second, then runs the finished action. A type other than COIN, ARENA or
 * EX sets no parameter.
 */
using UnityEngine;
using System.Collections;

namespace DRADELOR.Shop
{
    /// <summary>
    /// 商店へのAnimationを管理する
    /// </summary>
    public class ShopAnimator
    {
        private ShopType type;

        private Animator animator;

        public ShopAnimator(ShopType type, Animator animator)
        {
            this.type = type;
            this.animator = animator;
        }

        /// <summary>
        /// Animationの初期化
        /// </summary>
        public void InitializeAnim()
        {
            switch (type)
            {
                case ShopType.COIN:
                    animator.SetBool("Normal", true);
                    break;
                case ShopType.ARENA:
                    animator.SetBool("PVP", true);
                    break;
                case ShopType.EX:
                    animator.SetBool("EX", true);
                    break;
            }
        }

        /// <summary>
        /// ショップの更新のエフェクトを起動する
        /// 返り値はIEnumeratorなので、Coroutineでも起動できる
        /// </summary>
        /// <param name="firstAction">Animationの開始時に実行する処理</param>
        /// <param name="finishedAction">Animationの終了時に実行する処理</param>
        /// <returns></returns>
        public IEnumerator KickUpdateItems(System.Action firstAction, System.Action finishedAction)
        {
            BeginUpdateItems();
            // エフェクトの途中で処理を挟みたい場合に役立つように今回は必ず実行するようにしている
            firstAction();
            // WaitForSeconds only pauses when the enumerator is run with StartCoroutine. Iterating
            // it by hand skips the delay.
            yield return new WaitForSeconds(1f);
            EndUpdateItems();
            yield return new WaitForSeconds(0.5f);
            // This runs 1.5 seconds of scaled game time after firstAction. Neither action is
            // null-checked, so callers must pass both.
            finishedAction();
        }

        /// <summary>
        /// Animationの開始
        /// </summary>
        private void BeginUpdateItems()
        {
            // These flag names match EndUpdateItems, which clears the same Loading flag for the
            // same type.
            switch (type)
            {
                case ShopType.COIN:
                    animator.SetBool("LoadingN", true);
                    break;
                case ShopType.ARENA:
                    animator.SetBool("LoadingP", true);
                    break;
                case ShopType.EX:
                    animator.SetBool("LoadingEX", true);
                    break;
            }
        }

        /// <summary>
        /// Animationを終了する
        /// </summary>
        private void EndUpdateItems()
        {
            switch (type)
            {
                case ShopType.COIN:
                    animator.SetBool("LoadingN", false);
                    break;
                case ShopType.ARENA:
                    animator.SetBool("LoadingP", false);
                    break;
                case ShopType.EX:
                    animator.SetBool("LoadingEX", false);
                    break;
            }
        }
    }
}
