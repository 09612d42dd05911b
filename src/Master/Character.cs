namespace DRADELOR.Master {
    /// <summary>
    /// Base stats shared by the MS and Ship rows, before rarity increments and grade growth.
    /// </summary>
    public class Character {
        public int hp, speed, attack_bullet, attack_beam, defense_bullet, defense_beam, critical, critical_damage, hit, dodge;
    }
}
