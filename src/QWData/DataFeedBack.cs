/*
 * Keeps feedback data in a DataModule singleton. It holds two counters, Already and Total, and a
 * list of past suggestions, each with a date, an acceptance state and content.
 */
namespace QWData{    
	public class DataBug : DataModule<DataBug>{
		
		private uint _already ;
		public uint Already{
			get{ return 	_already ;}
			set{ _already = value ;}
		}
		
		private  uint _total ;
		public uint Total{
			get{ return 	_total ;}
			set{ _total = value ;}
		}
		
		/// <summary>
		/// The list is created once and has only a getter, so callers change its entries rather
		/// than replace it.
		/// </summary>
		private System.Collections.Generic.List<QWData.SuggestHistroyModel> _suggestHistroyList = new System.Collections.Generic.List<QWData.SuggestHistroyModel>();
		public System.Collections.Generic.List<QWData.SuggestHistroyModel> SuggestHistroyList{
			get{ return 	_suggestHistroyList ;}
		}
	
	}

  public class SuggestHistroyModel
  {
      private string _date;

      public string Date
      {
          get { return _date; }
          set { _date = value; }
      }

      private SuggestState _isAccept;

      public SuggestState IsAccept
      {
          get { return _isAccept; }
          set { _isAccept = value; }
      }

      private string _content;

      public string Content
      {
          get { return _content; }
          set { _content = value; }
      }
  }
}
