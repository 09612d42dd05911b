/*
 * Fills in ship skill description text by passing it to DescriptionGenerator.Evaluate with an
 * extra NCalc function handler. Evaluate stores the ship id in a shared static field, which the
 * handler's "power" function reads during evaluation.
 */
using System;
namespace DRADELOR.Model
{
	public static class ShipSkillDescriptionGenerator
	{
		private static readonly NCalc.EvaluateFunctionHandler Function = delegate(string name, NCalc.FunctionArgs args)
		{
			if (name == "power")
			{
				DRADELOR.Master.Ship ship = DRADELOR.Master.Ship.Get(ShipSkillDescriptionGenerator.ship_id);
				int skillLv = (int)args.Parameters[0].Evaluate();
				float attackBullet = Ship.CalcAttackBulletBase(ship, Constants.ShipMaxRarity, 1);
				float attackBeam = Ship.CalcAttackBeamBase(ship, Constants.ShipMaxRarity, 1);
				// The stronger of bullet and beam base attack, at max rarity and level 1, is used
				// as the damage input.
				float attack = Math.Max(attackBullet, attackBeam);
				args.Result = (int)DRADELOR.Battle.BattleUtil.CalcDamage(attack, 0f, skillLv, 0f, 1f);
			}
			else if (name == "p")
			{
				// "p" and "q" forward their first argument, cast to int, to DescriptionGenerator.
				args.Result = DescriptionGenerator.p((int)args.Parameters[0].Evaluate());
			}
			else if (name == "q")
			{
				args.Result = DescriptionGenerator.q((int)args.Parameters[0].Evaluate());
			}
		};

		private static int ship_id;

		public static string Evaluate(string input, int ship_id, params int[] values)
		{
			// This must be set before evaluating, because "power" reads it.
			ShipSkillDescriptionGenerator.ship_id = ship_id;
			return DescriptionGenerator.Evaluate(input, ShipSkillDescriptionGenerator.Function, values);
		}
	}
}
