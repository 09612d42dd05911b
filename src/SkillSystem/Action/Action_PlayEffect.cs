/*
 * Spawns an effect prefab at the GameObject a trigger delivers, tints it for the skill and plays
 * it through EffectManager. The target's BattleCharacter, if it has one, sets the spawn point,
 * enemy-side flipping and whether a tracking effect follows it. PreInstantiate pools the prefab
 * ahead of use, CheckSkillComponent reports missing setup and ExportCSV records the prefab name in
 * column 10.
 */
using DRADELOR.Battle;
using System;
using UnityEngine;
namespace DRADELOR.SkillSystem.Action
{
  [AddComponentMenu("SkillSystem/Action/Action_PlayEffect")]
  public class Action_PlayEffect : ActionBase
  {
    [SerializeField, Tooltip("再生するエフェクトを指定します")]
    GameObject effectPrefab;

    [Tooltip("エフェクトのターゲットとの相対位置を指定します"), SerializeField]
    Vector3 position;

    [SerializeField, Tooltip("エフェクトの回転を指定します")]
    Vector3 rotation;

    [Tooltip("敵側がエフェクトを発生させた場合にY軸で180度エフェクトを回転させるかどうか"), SerializeField]
    bool inverseWithEnemy;

    [SerializeField, Tooltip("エフェクトの大きさを指定します")]
    Vector3 scale = Vector3.one;

    public override System.Type ValueType
    {
      get { return typeof(GameObject); }
    }

    protected override void OnTriggered(object value)
    {
      // A null value is silently ignored, while a non-GameObject value logs an error below.
      if (value == null)
      {
        return;
      }

      GameObject root = value as GameObject;

      if (root == null)
      {
        Debug.LogError("このActionはこのTriggerに適していません");
        return;
      }

      BattleCharacter character = root.GetComponent<BattleCharacter>();
      // Characters use their target point; other objects fall back to one unit above their pivot,
      // then the configured offset and a fixed -0.3 z shift are added.
      Vector3 pos = character != null ? character.TargetPositionXYZ : root.transform.position + new Vector3(0f, 1f, 0f);
      pos += position + new Vector3(0f, 0f ,-0.3f);

      // The 180° yaw is applied after the configured rotation, and only for character targets when
      // the skill's user is not a friend.
      Quaternion rot = Quaternion.Euler(rotation) * (character != null && inverseWithEnemy && !skill.User.Status.IsFriend ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity);

      //エフェクトのインスタンス化
      var effect = DRADELOR.Battle.EffectManager.Instance.GetEffectInstance(effectPrefab);
      // Tracking effects on a character get only their target, so position, rotation and scale are
      // left unset here.
      if (character != null && effect is TrackingBattleEffect)
      {
        //ターゲットトラッキング系エフェクトの場合はターゲットを指定する
        TrackingBattleEffect tracking = effect as TrackingBattleEffect;
        tracking.target = character;
      }
      else
      {
        //ターゲットがない場合の処理
        effect.gameObject.transform.position = pos;
        effect.gameObject.transform.rotation = rot;
        effect.gameObject.transform.localScale = scale;
      }
      // Passing true also tints inactive children.
      foreach (SetupSkillColor skillColor in effect.gameObject.GetComponentsInChildren<SetupSkillColor>(true))
      {
        skillColor.ChangeColor(skill);
      }

      //エフェクトを描画する
      DRADELOR.Battle.EffectManager.Instance.PlayEffect(effect, skill.User == null ? null : skill.User.Time);
    }

    public override void Revert()
    {
    }

    public void PreInstantiate()
    {
      DRADELOR.Battle.EffectManager.Instance.PoolPrefab(effectPrefab);
    }

    public override string CheckSkillComponent()
    {
      if (trigger == null)
      {
        return gameObject.name + ", Action_PlayEffect に トリガー が設定されてない\n";
      }

      if (effectPrefab == null)
      {
        return gameObject.name + ", Action_PlayEffect に エフェクトプレハブ が設定されてない\n";
      }

      return string.Empty;
    }

    public override void ExportCSV(ref string[] csvFile)
    {
      // The name is appended with a "/ " separator only when column 10 does not already contain
      // it.
      if (!csvFile[10].Contains(effectPrefab.name))
      {
         csvFile[10] += effectPrefab.name + "/ ";
      }
    }
  }
}
