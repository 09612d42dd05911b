/*
 * Builds string-keyed dictionaries that describe a unit, ship or pilot for log records. The public
 * overloads read fields from each model and pass them to private builders, which fix the key set.
 * Full records also carry the profile's mid and the client device time. Play-end records carry
 * only id, level, grade and category. The nested L_CAT and L_STAT classes supply the category and
 * status strings.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DRADELOR.Model;

namespace DRADELOR.Growthy.Log
{
    public static class CharInfo
    {
        private static Dictionary<string, object> Create(
            string L_CUID = "", string L_CID = "", string L_LEV = "", int L_EXP = 0 , string L_GRD = "",
            string L_CAT = "", string L_STAT = "", int L_HP = 0, int L_OFP = 0, int L_DFP = 0,
            int L_LV = 0, Dictionary<int, int> L_STR1 = null
        ){
            var output = new Dictionary<string, object>();
            // Read from the API manager's profile on every call, so a null Instance or Profile
            // throws before any entry is added.
            output.Add("L_MID", SydaBex.Line.APIManager.Instance.Profile.mid);
            output.Add("L_CUID", L_CUID);
            output.Add("L_CID", L_CID);
            output.Add("L_LEV", L_LEV);
            output.Add("L_EXP", L_EXP);
            output.Add("L_GRD", L_GRD);
            output.Add("L_CAT", L_CAT);
            output.Add("L_STAT", L_STAT);
            output.Add("L_HP", L_HP);
            output.Add("L_OFP", L_OFP);
            output.Add("L_DFP", L_DFP);
            output.Add("L_LV", L_LV);
            // Flattens the skill map into comma-joined "id:level" pairs, e.g. {101:3, 205:1}
            // becomes "101:3,205:1", in the dictionary's enumeration order; a null map logs an
            // empty string.
            output.Add("L_STR1", L_STR1 != null ? string.Join(",", L_STR1.Select(kvp =>  string.Format("{0}:{1}",kvp.Key,kvp.Value)).ToArray()) : string.Empty);
            output.Add("L_CDT", LogUtility.GetClientDeviceTime());
            return output;
        }
        
        public static Dictionary<string, object> Create (Unit unit)
        {
            // The unit ID fills both L_CUID and L_CID. Bullet and beam values are summed, e.g. 40
            // + 25 attack logs L_OFP 65. Rarity goes to L_GRD and Grade to L_LV. ToDictionary
            // throws if two skills share a SkillID.
            return Create(unit.ID.ToString(), unit.ID.ToString(), unit.Lv.Value.ToString(), unit.Exp.Value, unit.Rarity.Value.ToString(), L_CAT.UNIT, L_STAT.OWN, unit.MaxHp.Value, unit.AttackBullet.Value + unit.AttackBeam.Value, unit.DefenseBullet.Value + unit.DefenseBeam.Value, unit.Grade.Value, unit.SkillList.ToDictionary(skill => skill.SkillID, skill => skill.Lv.Value));
        }
        
        public static Dictionary<string, object> Create (Ship ship)
        {
            // Ships log 0 for exp and L_LV, and each skill is recorded with level 1.
            return Create(ship.ID.ToString(), ship.ID.ToString(), ship.Lv.Value.ToString(), 0, ship.Rarity.Value.ToString(), L_CAT.BATTLESHIP, L_STAT.OWN, ship.MaxHp.Value, ship.AttackBullet.Value + ship.AttackBeam.Value, ship.DefenseBullet.Value + ship.DefenseBeam.Value, 0, ship.SkillList.ToDictionary(skill => skill.SkillID, skill => 1));
        }
        
        public static Dictionary<string, object> Create (Pilot pilot, string L_STAT)
        {
            // Pilots log the per-user id as L_CUID and the pilot id as L_CID. Grade and combat
            // stats stay empty or zero, and skills carry their rank. The caller chooses the
            // status.
            return Create(pilot.UserPilotID.ToString(), pilot.PilotID.ToString(), pilot.Lv.Value.ToString(), 0, "", L_CAT.PILOT, L_STAT, 0, 0, 0, 0, pilot.SkillList.ToDictionary(skill => skill.SkillID, skill => skill.SkillRank.Value));
        }
        
        /// <summary>
        /// Play-end records omit L_MID, L_CUID and L_CDT, so they need no loaded profile.
        /// </summary>
        private static Dictionary<string, object> CreateForPlayendLog(
            string L_CID = "", string L_LEV = "", string L_GRD = "", string L_CAT = ""
        ){
            var output = new Dictionary<string, object>();
            output.Add("L_CID", L_CID);
            output.Add("L_LEV", L_LEV);
            output.Add("L_GRD", L_GRD);
            output.Add("L_CAT", L_CAT);
            return output;
        }
        
        public static Dictionary<string, object> CreateForPlayendLog (Unit unit)
        {
            return CreateForPlayendLog(unit.ID.ToString(), unit.Lv.ToString(), unit.Rarity.Value.ToString(), L_CAT.UNIT);
        }
        
        public static Dictionary<string, object> CreateForPlayendLog (Ship ship)
        {
            return CreateForPlayendLog(ship.ID.ToString(), ship.Lv.ToString(), ship.Rarity.Value.ToString(), L_CAT.BATTLESHIP);
        }
        
        public static Dictionary<string, object> CreateFriendForPlayendLog (Unit unit)
        {
            // Friend entries carry only id and level, with no grade or category keys.
            Dictionary<string, object> output = new Dictionary<string, object>();
            output.Add("L_CID", unit.ID.ToString());
            output.Add("L_LEV", unit.Lv.ToString());
            return output;
        }
        
        public static class L_CAT
        {
            public const string UNIT = "UNIT";
            public const string BATTLESHIP = "BATTLESHIP";
            public const string PILOT = "PILOT";
        }

        /// <summary>
        /// The Unit and Ship overloads always pass OWN; other values come only through the Pilot
        /// overload.
        /// </summary>
        public static class L_STAT
        {
            public const string OWN = "OWN";
            public const string EQUIP = "EQUIP";
            public const string DELETE = "DELETE";
        }
    }
}
