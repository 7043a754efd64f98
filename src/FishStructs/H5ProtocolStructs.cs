/*
 * Defines six message classes that turn dictionary-query and add-to-desktop requests and responses
 * into a flat byte stream and back. In every class, packData calls packHeader, writes the class's
 * own fields in a fixed order and ends with packTail. In every class, getData calls getHeader and
 * reads the same fields back in that same order. Lists go on the wire as a uint count followed by
 * each element's fields, one element after another. The reader has no field names to go by, so any
 * change to the order or types in one method must be mirrored in the other.
 */
using System.Collections.Generic;
using FishStructs;

namespace FishStructs{
	#region protoQueryDictRewardResponse
	/// <summary>
	/// Response whose body is reqId followed by a counted list of reward records, eight fields
	/// each.
	/// </summary>
	public class protoQueryDictRewardResponse: MsgHead{
	    public uint reqId;
	    /// <summary>
	    /// Starts empty. getData appends to it rather than replacing it, so decoding twice into the
	    /// same object doubles the entries.
	    /// </summary>
	    public List<DictReward> rewardList = new List< DictReward >();

	    public protoQueryDictRewardResponse()
	    {
	    }

	    /// <summary>
	    /// Builds the object straight from received bytes. this() runs first, so rewardList exists
	    /// before getData fills it.
	    /// </summary>
	    public protoQueryDictRewardResponse(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		ba.write( reqId );
		// The count is written as a uint before the entries so the reader knows how many
		// eight-field records follow. For example, two rewards give reqId, then 2, then 16 field
		// values.
		uint rewardListSize = (uint)rewardList.Count;

		ba.write( rewardListSize );
			// The field order here is the wire layout and must match the reads in getData exactly.
			foreach(DictReward v in rewardList ){
		ba.write( v.reward_id );
		ba.write( v.room_id );
		ba.write( v.rankings );
		ba.write( v.item_sets );
		ba.write( v.ticket_num );
		ba.write( v.coin_num );
		ba.write( v.diamond_num );
		ba.write( v.billpiece );
		}
		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		ba.read( out reqId );
		uint DictRewardListSize;
		ba.read( out DictRewardListSize );
		 // The loop bound comes from the stream itself, so an empty list arrives as a count of 0
		 // and the loop body never runs.
		 for( uint i = 0; i < DictRewardListSize; i++ ){
			// Each record is read field by field in the order packData wrote them, then appended
			// to rewardList.
			DictReward tmpDictReward = new DictReward();
		ba.read( out tmpDictReward.reward_id );
		ba.read( out tmpDictReward.room_id );
		ba.read( out tmpDictReward.rankings );
		ba.read( out tmpDictReward.item_sets );
		ba.read( out tmpDictReward.ticket_num );
		ba.read( out tmpDictReward.coin_num );
		ba.read( out tmpDictReward.diamond_num );
		ba.read( out tmpDictReward.billpiece );

			rewardList.Add( tmpDictReward );
		}
		}
	}
	#endregion

	#region protoQueryDictUpdateCommonRequest
	/// <summary>
	/// Request body: three uints, the channel string, then version. getData reads them back in that
	/// same order.
	/// </summary>
	public class protoQueryDictUpdateCommonRequest: MsgHead{
	    public uint type;
	    public uint language;
	    public uint source;
	    /// <summary>
	    /// Initialised to an empty string, so packData has a string to write even when the caller
	    /// never sets channel.
	    /// </summary>
	    public string channel = "";
	    public uint version;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		ba.write( type );
		ba.write( language );
		ba.write( source );
		ba.write( channel );
		ba.write( version );

		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		ba.read( out type );
		ba.read( out language );
		ba.read( out source );
		ba.read( out channel );
		ba.read( out version );
		}
	}
	#endregion

	#region protoQueryDictUpdateCommonResponse
	/// <summary>
	/// Response holding three lists written back to back, each with its own uint count, in rule,
	/// UI, AD order.
	/// </summary>
	public class protoQueryDictUpdateCommonResponse: MsgHead{
	    public List<DictRuleInfo> vecDictRuleInfo = new List< DictRuleInfo >();
	    public List<DictUiInfo> vecDictUiInfo = new List< DictUiInfo >();
	    public List<DictADInfo> vecDictADInfo = new List< DictADInfo >();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		// Each list gets its own count immediately before its entries. With 1 rule, 0 UI and 2 AD
		// items, the stream reads 1, seven rule fields, 0, 2, then two groups of three AD fields.
		uint vecDictRuleInfoSize = (uint)vecDictRuleInfo.Count;
		ba.write( vecDictRuleInfoSize );
			foreach(DictRuleInfo v in vecDictRuleInfo ){
		ba.write( v.id );
		ba.write( v.type );
		ba.write( v.language );
		ba.write( v.name );
		ba.write( v.url );
		ba.write( v.reserve1 );
		ba.write( v.reserve2 );
		}
		uint vecDictUiInfoSize = (uint)vecDictUiInfo.Count;
		ba.write( vecDictUiInfoSize );
		foreach(DictUiInfo v in vecDictUiInfo ){
		ba.write( v.id );
		ba.write( v.name );
		ba.write( v.url );
		ba.write( v.reserve1 );
		ba.write( v.reserve2 );
		}
		uint vecDictADInfoSize = (uint)vecDictADInfo.Count;
		ba.write( vecDictADInfoSize );
			foreach(DictADInfo v in vecDictADInfo ){
		ba.write( v.icon );
		ba.write( v.action );
		ba.write( v.content );
		}
		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		// Lists must be read in the same rule, UI, AD order they were packed, because each count
		// can only be reached by reading past the previous list.
		uint vecDictRuleInfoSize;
		ba.read( out vecDictRuleInfoSize );
		 for( uint i = 0; i < vecDictRuleInfoSize; i++ ){
			DictRuleInfo tmpDictRuleInfo = new DictRuleInfo();
		ba.read( out tmpDictRuleInfo.id );
		ba.read( out tmpDictRuleInfo.type );
		ba.read( out tmpDictRuleInfo.language );
		ba.read( out tmpDictRuleInfo.name );
		ba.read( out tmpDictRuleInfo.url );
		ba.read( out tmpDictRuleInfo.reserve1 );
		ba.read( out tmpDictRuleInfo.reserve2 );

			vecDictRuleInfo.Add( tmpDictRuleInfo );
		}
		uint vecDictUiInfoSize;
		ba.read( out vecDictUiInfoSize );
		 for( uint i = 0; i < vecDictUiInfoSize; i++ ){
			DictUiInfo tmpDictUiInfo = new DictUiInfo();
		ba.read( out tmpDictUiInfo.id );
		ba.read( out tmpDictUiInfo.name );
		ba.read( out tmpDictUiInfo.url );
		ba.read( out tmpDictUiInfo.reserve1 );
		ba.read( out tmpDictUiInfo.reserve2 );

			vecDictUiInfo.Add( tmpDictUiInfo );
		}
		uint vecDictADInfoSize;
		ba.read( out vecDictADInfoSize );
		 // Entries are appended to the existing lists, so a reused object keeps any entries it
		 // already had.
		 for( uint i = 0; i < vecDictADInfoSize; i++ ){
			DictADInfo tmpDictADInfo = new DictADInfo();
		ba.read( out tmpDictADInfo.icon );
		ba.read( out tmpDictADInfo.action );
		ba.read( out tmpDictADInfo.content );

			vecDictADInfo.Add( tmpDictADInfo );
		}
		}
	}
	#endregion

	#region protoQueryDictUpdateUiRequest
	public class protoQueryDictUpdateUiRequest: MsgHead{
	    /// <summary>
	    /// The only class here whose constructor sets protocol_id, which tags every new instance as
	    /// a query-dict-update-UI request before it is packed.
	    /// </summary>
	    public protoQueryDictUpdateUiRequest() {
	    	protocol_id = (uint)MsgType.PROTO_REQ_QUERY_DICT_UPDATE_UI;
	    }

	    public uint ui_type;
	    public uint language;
	    public uint source;
	    public string channel = "";
	    public uint version;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		// Same layout as protoQueryDictUpdateCommonRequest, with ui_type in place of type.
		ba.write( ui_type );
		ba.write( language );
		ba.write( source );
		ba.write( channel );
		ba.write( version );

		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		ba.read( out ui_type );
		ba.read( out language );
		ba.read( out source );
		ba.read( out channel );
		ba.read( out version );
		}
	}
	#endregion

	#region protoQueryDictUpdateUiResponse
	public class protoQueryDictUpdateUiResponse: MsgHead{
	    public List<UpdateUiInfo> ui_info = new List< UpdateUiInfo >();

	    public protoQueryDictUpdateUiResponse()
	    {
	    }

	    /// <summary>
	    /// Decodes on construction. The ui_info initializer runs via this() before getData appends
	    /// to it.
	    /// </summary>
	    public protoQueryDictUpdateUiResponse(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		// Each UpdateUiInfo takes eight fields after the count, and getData must read them in this
		// exact order.
		uint ui_infoSize = (uint)ui_info.Count;
		ba.write( ui_infoSize );
			foreach(UpdateUiInfo v in ui_info ){
		ba.write( v.type );
		ba.write( v.language );
		ba.write( v.name );
		ba.write( v.url );
		ba.write( v.action );
		ba.write( v.content );
		ba.write( v.reserve1 );
		ba.write( v.reserve2 );
		}
		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		uint ui_infoSize;
		ba.read( out ui_infoSize );
		 for( uint i = 0; i < ui_infoSize; i++ ){
			UpdateUiInfo tmpUpdateUiInfo = new UpdateUiInfo();
		ba.read( out tmpUpdateUiInfo.type );
		ba.read( out tmpUpdateUiInfo.language );
		ba.read( out tmpUpdateUiInfo.name );
		ba.read( out tmpUpdateUiInfo.url );
		ba.read( out tmpUpdateUiInfo.action );
		ba.read( out tmpUpdateUiInfo.content );
		ba.read( out tmpUpdateUiInfo.reserve1 );
		ba.read( out tmpUpdateUiInfo.reserve2 );

			ui_info.Add( tmpUpdateUiInfo );
		}
		}
	}
	#endregion

	#region protoQueryH5AddDesktopRequest
	/// <summary>
	/// The request body is a single uin value between header and tail.
	/// </summary>
	public class protoQueryH5AddDesktopRequest: MsgHead{
	    public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		ba.write( uin );

		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		ba.read( out uin );
		}
	}
	#endregion

	#region protoQueryH5AddDesktopResponse
	public class protoQueryH5AddDesktopResponse: MsgHead{
	    /// <summary>
	    /// Written and read as a signed int. The read overload is picked by the out parameter's
	    /// type, so packData and getData must agree on it.
	    /// </summary>
	    public int      result;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData( ByteArray ba )
		{
		packHeader( ba );

		ba.write( result );

		packTail( ba );
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData( ByteArray ba )
		{
		getHeader(ba);

		ba.read( out result );
		}
	}
	#endregion

}
