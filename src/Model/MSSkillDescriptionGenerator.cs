/*
 * Fills skill description templates for one MS by evaluating them with NCalc, adding a custom
 * power function alongside p and q from DescriptionGenerator. Evaluate stores the MS ID in a
 * static field that the shared handler reads, so calls must not overlap across threads.
 */
using System;
using NCalc;
using DRADELOR.Battle;

namespace DRADELOR.Model
{
    public static class MSSkillDescriptionGenerator
    {
        static readonly EvaluateFunctionHandler Function;
        static int ms_id;

        static MSSkillDescriptionGenerator()
        {
            // Names other than power, p and q leave args.Result unset.
            Function = (name, args) =>
                {
                    if (name == "power")
                    {
                        var ms = Master.MS.Get(ms_id);

                        var skillLv = (int)args.Parameters[0].Evaluate();

                        // Power is computed from a fixed reference build (top rarity and grade, level 1)
                        // rather than the player's actual unit, using the stronger of bullet and
                        // beam attack.
                        var attackBullet = Unit.CalcAttackBulletBase(ms, Constants.MSMaxRarity, Constants.MSMaxGrade, 1);
                        var attackBeam = Unit.CalcAttackBeamBase(ms, Constants.MSMaxRarity, Constants.MSMaxGrade, 1);
                        var attack = Math.Max(attackBullet, attackBeam);

                        // The skill level is the only varying input to this damage calculation;
                        // the other CalcDamage arguments are fixed.
                        args.Result = (int)BattleUtil.CalcDamage(attack, 0, skillLv, 0, 1); 
                    }
                    else if (name == "p")
                    {
                        args.Result = DescriptionGenerator.p((int)args.Parameters[0].Evaluate());
                    }
                    else if (name == "q")
                    {
                        args.Result = DescriptionGenerator.q((int)args.Parameters[0].Evaluate());
                    }
                };
        }

        public static string Evaluate(string input, int ms_id, params int[] values)
        {
            MSSkillDescriptionGenerator.ms_id = ms_id;

            return DescriptionGenerator.Evaluate(input, Function, values);
        }
    }
}
