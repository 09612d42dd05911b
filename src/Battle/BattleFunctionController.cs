/*
 * Holds one global lock flag per BattleFunction value as a ReactiveProperty, so UI and logic can
 * subscribe to whether a battle function is usable. The static constructor creates an entry for
 * every enum value, so lookups never miss, and IsLocked returns the same property each time, so
 * subscribers see every later Lock or Unlock. The extension class allows calls such as
 * function.Lock().
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UniRx;

namespace DRADELOR.Battle {
public static class BattleFunctionController {

  private static BattleFunction[] functions;
  private static Dictionary<BattleFunction, ReactiveProperty<bool>> locked;

  static BattleFunctionController() {
    var bfs = Enum.GetValues(typeof(BattleFunction)).Cast<BattleFunction>();
    // Every function starts unlocked.
    locked = bfs.ToDictionary(bf => bf, bf => new ReactiveProperty<bool>(false));
    functions = locked.Keys.ToArray();
  }

  public static void LockAll() {
    foreach (var function in functions) {
      Lock(function);
    }
  }

  public static void UnlockAll() {
    foreach (var function in functions) {
      Unlock(function);
    }
  }

  public static void Lock(BattleFunction function) {
    // Locks are not counted: one Unlock clears any number of Locks, and setting the current value
    // again does not notify subscribers.
    locked[function].Value = true;
  }

  public static void Unlock(BattleFunction function) {
    locked[function].Value = false;
  }

  public static IReadOnlyReactiveProperty<bool> IsLocked(BattleFunction function) {
    return locked[function];
  }
}

public static class BattleFunctionExtensions {
  public static IReadOnlyReactiveProperty<bool> IsLocked(this BattleFunction function) {
    return BattleFunctionController.IsLocked(function);
  }

  public static void Lock(this BattleFunction function) {
    BattleFunctionController.Lock(function);
  }

  public static void Unlock(this BattleFunction function) {
    BattleFunctionController.Unlock(function);
  }
}
}
