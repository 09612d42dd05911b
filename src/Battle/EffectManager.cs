/*
 * The prefabs map holds only effects made for pooling, and Release checks it to choose between
 * pushing an effect onto its prefab's stack and destroying it. PlayEffect ties each play to one
 * Release through OnFinished, so callers get an instance, play it and leave the rest to the
 * manager. Instances are children of the manager's object and stay inactive until played.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// Makes, plays and keeps battle effects. Effects of a pooled prefab go back to its pool when
    /// they finish; others are destroyed. An effect prefab without an effect part plays as a plain
    /// BattleEffect.
    /// </summary>
    public class EffectManager : MonoBehaviour
    {
        static EffectManager instance;

        public static EffectManager Instance
        {
            get
            {
                // Made on first use; a destroyed manager compares equal to null and is made again.
                if (instance == null) instance = new GameObject("EffectManager").AddComponent<EffectManager>();
                return instance;
            }
        }

        readonly Dictionary<GameObject, Stack<IBattleEffect>> pool = new Dictionary<GameObject, Stack<IBattleEffect>>();
        readonly Dictionary<IBattleEffect, GameObject> prefabs = new Dictionary<IBattleEffect, GameObject>();

        public IBattleEffect GetEffectInstance(string path, bool pooled)
        {
            var prefab = Resources.Load<GameObject>(path);
            // A non-pooled effect is never put in prefabs, so Release destroys it.
            return pooled ? GetEffectInstance(prefab) : Make(prefab);
        }

        public IBattleEffect GetEffectInstance(GameObject prefab)
        {
            Stack<IBattleEffect> stack;
            if (pool.TryGetValue(prefab, out stack) && 0 < stack.Count) return stack.Pop();
            var effect = Make(prefab);
            prefabs[effect] = prefab;
            return effect;
        }

        IBattleEffect Make(GameObject prefab)
        {
            var go = Instantiate(prefab, transform);
            // The first component that is an IBattleEffect is used; a prefab with none gets a
            // BattleEffect added.
            var effect = go.GetComponents<MonoBehaviour>().OfType<IBattleEffect>().FirstOrDefault() ?? go.AddComponent<BattleEffect>();
            go.SetActive(false);
            return effect;
        }

        public void PoolPrefab(GameObject prefab)
        {
            // Makes one instance and releases it at once so a later get needs no Instantiate; if
            // one was already pooled, that same one is popped and pushed back.
            Release(GetEffectInstance(prefab));
        }

        public void PlayEffect(IBattleEffect effect, ITime time = null)
        {
            // Take(1) releases once per play, and the subscription ends with the manager.
            effect.OnFinished.Take(1).Subscribe(Release).AddTo(this);
            effect.gameObject.SetActive(true);
            effect.Play(time ?? DefaultTime.Instance);
        }

        public void StopEffect(IBattleEffect effect)
        {
            effect.Stop();
        }

        void Release(IBattleEffect effect)
        {
            if (effect.gameObject == null) return;
            effect.gameObject.SetActive(false);
            GameObject prefab;
            if (!prefabs.TryGetValue(effect, out prefab))
            {
                Destroy(effect.gameObject);
                return;
            }
            Stack<IBattleEffect> stack;
            if (!pool.TryGetValue(prefab, out stack)) pool[prefab] = stack = new Stack<IBattleEffect>();
            // Stops a second release from putting the same instance twice on the stack, where two
            // gets would then receive one effect.
            if (!stack.Contains(effect)) stack.Push(effect);
        }
    }
}
