/*
 * Mission buttons set up from a master Quest, then shown or hidden.
 */
namespace DRADELOR.UI{
	using Master;
	public interface MissionButtonSet{
		void	Init	( Quest quest );
		void	Show	();
		void	Hide	();
	}
}
