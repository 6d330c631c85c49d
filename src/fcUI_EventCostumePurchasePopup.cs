public partial class fcUI_EventCostumePurchasePopup
{
	public class BuyCostumeShopReqData
	{
		public ulong _event_no;
		public fcDataInfoCostume _costumeData;
		public fcDataInfoCostumeShop _dataCostumeShop;
		public bool _isCash;

		public BuyCostumeShopReqData(ulong event_no, fcDataInfoCostume costumeData, fcDataInfoCostumeShop dataCostumeShop, bool isCash)
		{
			_event_no = event_no;
			_costumeData = costumeData;
			_dataCostumeShop = dataCostumeShop;
			_isCash = isCash;
		}
	}
}
