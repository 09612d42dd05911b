using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// The unit objects of one side, kept under parent. A unit returned after its defeat is hidden
    /// and reused for the next unit of the same model.
    /// </summary>
    public class UnitPool
    {
        readonly Transform parent;
        readonly Dictionary<int, Stack<BattleUnit>> pooled = new Dictionary<int, Stack<BattleUnit>>();

        public UnitPool(Transform parent)
        {
            this.parent = parent;
        }

        public BattleUnit GetUnit(Model.Unit unit)
        {
            Stack<BattleUnit> stack;
            if (pooled.TryGetValue(unit.ID, out stack) && 0 < stack.Count)
            {
                return stack.Pop();
            }
            var go = new GameObject(unit.Name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<BattleUnit>();
        }

        public void ReturnUnit(Model.Unit unit, BattleUnit battleUnit)
        {
            battleUnit.gameObject.SetActive(false);
            Stack<BattleUnit> stack;
            if (!pooled.TryGetValue(unit.ID, out stack))
            {
                pooled[unit.ID] = stack = new Stack<BattleUnit>();
            }
            stack.Push(battleUnit);
        }
    }
}
