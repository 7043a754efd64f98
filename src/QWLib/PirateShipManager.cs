/*
 * Handles the pirate-ship activity's server callbacks that arrive through the base class's detail,
 * do and notice hooks. It drops any message whose activity id is not DataPirateShip's, parses the
 * comma, colon and pipe delimited strings into card and result models, stores some of them on the
 * DataPirateShip singleton, and raises Event_PirateShip events for listeners. _cardShipFish links
 * the steps: AddDeadFish records where a fish died, and the card-catch handlers later take and
 * remove that position to play a card effect. The handlers therefore need AddDeadFish to run first
 * for the same fish id. Outgoing requests are passed on to OpActivityManager with the stored
 * activity id.
 */
using System.Collections.Generic;
using UnityEngine;
using static QWLib.Utility;
using QWData;
namespace QWLib
{
	public class PirateShipManager :
		ActivityMgrBase<PirateShipManager, IPirateShipManager>
	  , IPirateShipManager
	{
		/// <summary>
		/// Maps fish id to world position. Each entry is removed once an effect has been played
		/// from it, so a position is used at most once, and the map is emptied in OnLeaveGame.
		/// </summary>
		Dictionary<uint, Vector3> _cardShipFish = new Dictionary<uint, Vector3>();

		protected override void OnRecvOpActiDetail( int nEvent, object param )
		{
			// param is unboxed as uint, and the detail is dropped when it is zero or belongs to
			// another activity.
			if( (uint)param != DataPirateShip.Instance.ActivityId || (uint)param == 0 )
			{
				return;
			}
			
			OpActivityDetailModel detail;
			
			// The detail is looked up by activity type, not by the id checked above.
			detail = (QWData.DataModule<DataOpActivity>.Instance.OpActivityDetailDic[DataPirateShip.Instance.opActivityType]);
			// Exactly four "color:num" entries are expected. For example "1:3,2:0,3:5,4:1" yields
			// four models with Index 0 to 3, Color 1 to 4 and Num 3, 0, 5 and 1.
			string[] cardlist = detail.detial.Split(',');
			if( cardlist.Length != 4 )
			{
				QWDebug.Error( "PirateShip error detail =" + detail.detial );
				return;
			}
			List<CardInfoModel> infoModels = new List<CardInfoModel>();
			for( int i = 0; i < cardlist.Length; i++ )
			{
				string[] cards = cardlist[i].Split( ':' );
				CardInfoModel card = new CardInfoModel();
				if( cards.Length != 2 )
				{
					QWDebug.Error( "PirateShip error cardlist = " + cardlist[i] );
					// A single malformed entry abandons the whole list, and no event is sent.
					return;
				}
				card.Num = int.Parse( cards[1] );
				card.Index = i;
				card.Color = (ColorEnum)int.Parse( cards[0] );
				infoModels.Add( card );
			}
			int extra = 10;
			// TryParse writes 0 to extra when it fails, so the fallback of 10 is assigned
			// explicitly. An extra of "15" gives a CountDown of 15, and "" gives 10.
			if( !int.TryParse( detail.extra, out extra ) )
			{
				QWData.DataPirateShip.Instance.CountDown = 10;
			}
			else
			{
				QWData.DataPirateShip.Instance.CountDown = extra;
			}
			EventSystem.SendEvent( Event_PirateShip.RecvOpActiDetial, infoModels );
		}

		protected override void OnRecvOpActiDo( int nEvent, object param )
		{
			OpActivityDoModel doModel = (OpActivityDoModel)param;
			if( doModel.acti_id != DataPirateShip.Instance.ActivityId )
			{
				return;
			}
			if( Extension.IsNullOrDestroyed( doModel ) )
			{
				return;
			}
			// A result of 0 means success. The five fields are stored in GuessResult before the
			// event fires, so listeners can read them.
			if( doModel.result == 0 )
			{
				string[] doResult = doModel.do_result.Split(',');
				if( doResult.Length == 5 )
				{
					QWData.DataPirateShip.Instance.GuessResult.SetData( doResult );
					EventSystem.SendEvent( Event_PirateShip.RecvTreasureDo, null );
				}
				else
				{
					QWDebug.Error( "PirateShip error do_result = " + doModel.do_result );
				}
				return;
			}
			QWDebug.Error( "PirateShip ReqOpActiDo error result = " + doModel.result );
			// The known nonzero codes map to fixed notify ids. Any other code shows language text
			// 1022 followed by the number, so result 9 shows that text plus "9". Every nonzero
			// result ends with the error event.
			if( doModel.result == 1 )
			{
				MessageNotify.Instance.showMessageNotify( 10500006, null );
			}
			else if( doModel.result == 2 )
			{
				MessageNotify.Instance.showMessageNotify( 10500004, null );
			}
			else if( doModel.result == 3 )
			{
				MessageNotify.Instance.showMessageNotify( 10500007, null );
			}
			else if( doModel.result == 4 )
			{
				MessageNotify.Instance.showMessageNotify( 10500008, null );
			}
			else
			{
				MessageNotify.Instance.showMessageNotify( string.Format( "{0}{1}",
					LanguageManager.getValueEx( 1022 ), doModel.result ), null );
			}
			EventSystem.SendEvent( Event_PirateShip.RecvErrorTreasureDo, null );
		}

		/// <summary>
		/// History and reward replies are accepted but ignored.
		/// </summary>
		protected override void OnRecvOpActiDoHistory( int nEvent, object param )
		{
		}

		protected override void OnRecvOpActiReward( int nEvent, object param )
		{
		}
		
		protected override void OnRecvOpActiNotice( int nEvent, object param )
		{
			OpActivityNoticeModel noticeModel = (OpActivityNoticeModel)param;
			if( Extension.IsNullOrDestroyed( noticeModel ) )
			{
				return;
			}
			if( noticeModel.acti_id != DataPirateShip.Instance.ActivityId )
			{
				return;
			}
			// Only the first notice entry is read. Its fields are split on '|', and field 0 must
			// be the numeric notice type.
			if( noticeModel.notice_list.Count < 1 )
			{
				QWDebug.Error( "PirateShip notice error notice_list" );
				return;
			}
			string[] notice = noticeModel.notice_list[0].Split('|');
			if( notice.Length < 1 )
			{
				QWDebug.Error( "PirateShip notice error formate = " + noticeModel.notice_list[0] );
				return;
			}
			int noticeEnum = 0;
			if( !int.TryParse( notice[0], out noticeEnum ) )
			{
				QWDebug.Error( "PirateShip error NoticeEnum" );
				return;
			}
			PirateShipNoticeType noticeType = PirateShipNoticeType.Unknown;
			// A number outside the enum becomes Unknown, which reaches the default branch and is
			// only logged.
			noticeType = Utility.EnumTool.GetEnumValue<PirateShipNoticeType>( noticeEnum, PirateShipNoticeType.Unknown);
			switch( noticeType )
			{
				case PirateShipNoticeType.NoticeTreasureShipAward:
				{
					NoticeTreasureShipAward( notice );
				}
				break;
				case PirateShipNoticeType.NoticeCatchCardShipForPersonal:
				{
					NoticeCatchCardShipForPersonal( notice );
				}
				break;
				case PirateShipNoticeType.NoticeCatchTreasureShipForPersonal:
				{
					NoticeCatchTreasureShipForPersonal( notice );
				}
				break;
				case PirateShipNoticeType.NoticeCardShipReward:
				{
					NoticeCardShipReward( notice );
				}
				break;
				// The start notice carries no payload and only tells listeners its type.
				case PirateShipNoticeType.NoticeCardShipStart:
				{
					PirateShipNoticeModel startModel = new PirateShipNoticeModel();
					startModel.NoticeType = PirateShipNoticeType.NoticeCardShipStart;
					EventSystem.SendEvent( Event_PirateShip.RecvOpActiNotice, startModel );
				}
				break;
				default:
				{
					QWDebug.Error( "PirateShip error notice type = " + notice[0] );
				}
				break;
			}
		}

		public void ReqOpActiDetial()
		{
			// The request is sent only while an activity info model is present.
			if( IsActivityExits() )
			{
				MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial( DataPirateShip.Instance.ActivityId );
			}
		}

		public void ReqOpActiDo( string doData )
		{
			// Unlike the detail request, this one is sent without the existence check.
			MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo( DataPirateShip.Instance.ActivityId, doData );
		}

		public void ReqOpActiDoHistory()
		{
		}

		public void ReqOpActiReward( string rewardData )
		{
		}

		public override bool IsActivityExits()
		{
			if( Extension.IsNullOrDestroyed(DataPirateShip.Instance.opActivityInfoModel ))
			{
				return false;
			}
			return true;
		}
		public void AddDeadFish( uint fishId, Vector3 pos )
		{
			// A second call for the same fish id overwrites the stored position.
			_cardShipFish[fishId] = pos;
		}
		
		public void AsyncOtherGetCardFish( uint uin, uint cardType, uint cardNum, uint fishId )
		{
			// The local player's uin is skipped here. For other seats, the card effect flies from
			// the stored fish position to that seat's gun point.
			if( QWData.DataModule<DataUser>.Instance.uin == uin )
			{
				return;
			}
			ISeatInfo fish = GameController.getUserSeat( uin );
			if( Extension.IsNullOrDestroyed( fish ) )
			{
				return;
			}
			if( _cardShipFish.ContainsKey( fishId ) )
			{
				Vector3 pos = _cardShipFish[fishId];
				// The entry is removed before the scene checks, so the position is used up even
				// when no effect can play.
				_cardShipFish.Remove( fishId );
				if( GameController.getSceneMgr() != null )
				{
					if( GameController.getSceneMgr().GetItemEffectMgr != null )
					{
						GameController.getSceneMgr().GetItemEffectMgr.playCardColorEffect( pos, fish.gunPoint, (ColorEnum)cardType, (int)cardNum );
					}
				}
			}
			else
			{
				QWDebug.Error( "_cardShipFish other not ContainsKey " + fishId );
			}
		}

		void NoticeCatchTreasureShipForPersonal( string[] notice )
		{
			if( notice.Length < 2 )
			{
				QWDebug.Error( "NoticeCatchTreasureShipForPersonal notice length < 2" );
				return;
			}
			// This handles the same five-field format as a successful do result and stores it the
			// same way.
			string[] doResult = notice[1].Split(',');
			if( doResult.Length != 5 )
			{
				QWDebug.Error( "NoticeCatchTreasureShipForPersonal error doResult = " + notice[1] );
				return;
			}
			QWData.DataPirateShip.Instance.GuessResult.SetData( doResult );
			PirateShipNoticeModel noticeModel = new PirateShipNoticeModel();
			noticeModel.NoticeType = PirateShipNoticeType.NoticeCatchTreasureShipForPersonal;
			EventSystem.SendEvent( Event_PirateShip.RecvOpActiNotice, noticeModel );
		}
		
		void NoticeTreasureShipAward( string[] notice )
		{
			if( notice.Length < 2 )
			{
				QWDebug.Error( "RecvTreasureShipAwardNotice notice length < 2" );
				return;
			}

			// Five fields are required, but only field 4 is parsed into the reward, together with
			// the local player's uin.
			string[] doResult = notice[1].Split(',');
			if( doResult.Length != 5 )
			{
				QWDebug.Error( "RecvTreasureShipAwardNotice doResult error" );
				return;
			}
			
			PirateTreasureRewardInfo rewardInfo = new PirateTreasureRewardInfo();
			rewardInfo.SetData( DataModule<DataUser>.Instance.uin, int.Parse( doResult[4] ) );
			EventSystem.SendEvent( Event_PirateShip.RecvTreasureReward, rewardInfo );
		}

		void NoticeCatchCardShipForPersonal( string[] notice )
		{
			// notice[1] is "fishId,color,num,rank" and notice[2] is the card list. For example
			// "7,2,3,1" means fish 7, color 2 and count 3, and the effect targets
			// CardPointList[0].
			if( notice.Length < 3 )
			{
				QWDebug.Error( "NoticeCatchCardShipForPersonal notice length < 3" );
				return;
			}
			string[] doResult = notice[1].Split(',');
			if( doResult.Length != 4 )
			{
				QWDebug.Error( "NoticeCatchCardShipForPersonal catchCards length != 4  notice[1] = " + notice[1] );
				return;
			}
			string[] cardlist = notice[2].Split(',');
			uint fishId = uint.Parse( doResult[0] );
			ColorEnum cardType = (ColorEnum)int.Parse( doResult[1] );
			int cardNum = int.Parse( doResult[2] );
			int rankNum = int.Parse( doResult[3] );
			Vector3 pos;
			if( !_cardShipFish.ContainsKey( fishId ) )
			{
				QWDebug.Error( "_cardShipFish not ContainsKey " + fishId );
				return;
			}
			pos = _cardShipFish[fishId];
			// The position is removed before the card list is parsed, so a malformed card entry
			// still consumes it while no event or effect follows.
			_cardShipFish.Remove( fishId );
			PirateShipNoticeModel noticeModel = new PirateShipNoticeModel();
			noticeModel.NoticeType = PirateShipNoticeType.NoticeCatchCardShipForPersonal;
		
			for( int i = 0; i < cardlist.Length; i++ )
			{
				string[] cards = cardlist[i].Split( ':' );
				CardInfoModel card = new CardInfoModel();
				if( cards.Length != 2 )
				{
					QWDebug.Error( "NoticeCatchCardShipForPersonal error cardlist = " + cardlist[i] );
					return;
				}
				card.Num = int.Parse( cards[1] );
				card.Index = i;
				card.Color = (ColorEnum)int.Parse( cards[0] );
				noticeModel.CardList.Add( card );
			}
			EventSystem.SendEvent( Event_PirateShip.RecvOpActiNotice, noticeModel );
			if( GameController.getSceneMgr() != null )
			{
				if( GameController.getSceneMgr().GetItemEffectMgr != null )
				{
					GameController.getSceneMgr().GetItemEffectMgr.playCardColorEffect( pos, DataPirateShip.Instance.CardPointList[rankNum - 1], cardType, cardNum );
				}
			}
		}
		void NoticeCardShipReward( string[] notice )
		{
			// The whole field array is passed to CardShipRewardInfo, and field 4 holds the card
			// list.
			if( notice.Length < 5 )
			{
				QWDebug.Error( "NoticeCardShipReward notice length < 5" );
				return;
			}
			CardShipRewardInfo cardShipReward = new CardShipRewardInfo();
			cardShipReward.SetData( notice );
			// The reward event goes out before the card list is parsed, so a malformed list still
			// delivers the reward but sends no notice model.
			EventSystem.SendEvent( Event_PirateShip.CardShipReward, cardShipReward );

			string[] cardInfo = notice[4].Split(',');
			PirateShipNoticeModel noticeModel = new PirateShipNoticeModel();
			noticeModel.NoticeType = PirateShipNoticeType.NoticeCardShipReward;
			CardInfoModel card;
			for( int i = 0; i < cardInfo.Length; i++ )
			{
				string[] cards = cardInfo[i].Split( ':' );
				if( cards.Length != 2 )
				{
					QWDebug.Error( "NoticeCardShipReward error cardlist = " + cardInfo[i] );
					return;
				}
				card = new CardInfoModel();
				card.Color = (ColorEnum)int.Parse( cards[0] );
				card.Num = int.Parse( cards[1] );
				card.Index = i;
				noticeModel.CardList.Add( card );
			}
			EventSystem.SendEvent( Event_PirateShip.RecvOpActiNotice, noticeModel );
		}


		public override void OnLeaveGame()
		{
			base.OnLeaveGame();
			// Clearing the map keeps death positions from one session out of the next.
			_cardShipFish.Clear();
		}
	}
}
