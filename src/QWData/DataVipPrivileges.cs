/*
 * Builds the localized privilege description for one VIP level. It looks up that level's tDictVip
 * row, derives a few display values from it, and fills them into the row's localized format
 * template.
 */
using LanvoVex;
using QWLib;
using QWData;
namespace QWData
{
	public class DataVipPrivileges : DataModule<DataVipPrivileges>
	{
		public string GetVipPrivleges(int vipLevel)
		{
			tDictVip vip = DataModule<DataVip>.Instance.GetVipData(vipLevel);
			if(vip == null)
			{
				// Unknown levels give an empty description rather than a format error.
				return string.Empty;
			}
			// Divides VIP_EXP by 0.0003 and subtracts the remainder modulo 100, rounding down to a
			// multiple of 100 in float arithmetic. For example, VIP_EXP 10 gives about 33333.3
			// minus 33.3, which is 33300.
			long rechargeInterval = (long)(vip.VIP_EXP/0.0003f - vip.VIP_EXP/0.0003f % 100f);
			string degree = string.Format("{0:N2} ", vip.VIP_EXP / 6.625f);

			// Arguments fill placeholders {0} to {6} in this order. The sign-in value gets
			// localized text 2129 appended.
			return string.Format(LanguageManager.getValueEx(vip.vip_privileges)
				                 , vipLevel
				                 , (vip.VIP_SIGNIN_PLUS / 100f)+LanguageManager.getValueEx(2129)
				                 , (vip.VIP_Fish_conversion / 10000f)
				                 , (vip.VIP_Conversion_lottery / 1000f)
				                 , vip.vip_match_plus
				                 , rechargeInterval
				                 , degree
				                 );

		}

	}
	
}
