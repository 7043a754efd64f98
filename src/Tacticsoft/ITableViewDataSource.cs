/*
 * Table view data source: the row count, the height of each row, and the cell for each row index.
 */
namespace Tacticsoft
{
	public interface ITableViewDataSource
	{
		int GetNumberOfRowsForTableView(TableView tableView);
		
		float GetHeightForRowInTableView(TableView tableView, int row);
		
		TableViewCell GetCellForRowInTableView(TableView tableView, int row);
	}
}
