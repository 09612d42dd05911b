/*
 * Marks an object that reports whether it is a boss.
 */
namespace DRADELOR.Battle{
	public interface IBoss {
		bool BossFlag { get; }
	}

}
