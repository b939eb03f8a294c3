using System.Collections.Generic;
using System.IO;
using Foundation;
using AppKit;

namespace App.Ui;

// Table that lists the subtitle requests, one row a dropped file, by its name
[Register("RequestsTableView")]
public class RequestsTableView : NSTableView
{
	private readonly RequestsDataSource requests = new RequestsDataSource();

	public RequestsTableView(nint handle) : base(handle) => Initialize();

	[Export("initWithCoder:")]
	public RequestsTableView(NSCoder coder) : base(coder) => Initialize();

	private void Initialize()
	{
		RowHeight = MainWindow.DefaultRowHeight();
		DataSource = requests;
	}

	/// <summary>
	/// Adds a row for each path, below the rows already there.
	/// </summary>
	public void AddRequests(string[] paths)
	{
		requests.Paths.AddRange(paths);
		ReloadData();
	}

	private class RequestsDataSource : NSTableViewDataSource
	{
		public readonly List<string> Paths = new List<string>();

		public override nint GetRowCount(NSTableView tableView) => Paths.Count;

		public override NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, nint row) => new NSString(Path.GetFileName(Paths[(int)row]));
	}
}
