/*
 * Adds and removes IManager instances by reference.
 */
namespace QWLib
{
	public interface IManagerFunc
	{
		void AddManager(IManager manager);
		
		void RemoveManager(IManager manager);
	}
}
