/*
 * Holds the credentials and metadata of one login account, with a save() call.
 */
namespace QWLib
{
	public interface ILoginAccount
	{
		ACCOUNT_TYPE accountType { get; set; }
		/// <summary>
		/// sdkType and chgUser are get-only; the other members can also be set.
		/// </summary>
		int sdkType { get; }
		uint source { get; set; }
		string account { get; set; }

		string passwd { get; set; }
		
		string channel { get;set; }
		
		bool chgUser { get; }
		
		void save();

        bool isCache { get; set; }

        string extend { get; set; }
    }
}
