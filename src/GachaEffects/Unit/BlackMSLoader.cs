/*
 * Holds an inspector-assigned BlackMS reference and four float fields that Range limits to 0–1 in
 * the inspector; it defines no methods.
 */
using System;

using UnityEngine;


using UniRx;

using Random = UnityEngine.Random;

namespace DRADELOR.GachaEffects.Unit
{
    public class BlackMSLoader : MonoBehaviour
    {
        [SerializeField]
        private BlackMS ms;
        [Range(0,1)]
        public float r;
        [Range(0, 1)]
        public float g;
        [Range(0, 1)]
        public float b;
        [Range(0, 1)]
        public float a;
    }
}
