/// Specify the position of the toolbar.
///
/// This enum is currently only useful for iOS platform. On other platform, it
/// will be ignored.
public enum UniWebViewToolbarPosition {
	/// Show the toolbar at the top of the screen.
	Top,
	/// Show the toolbar at the bottom of the screen.
	Bottom
}

/// Specify the edge of the device which the transition takes place.
///
/// This enum is currently only useful for Android platform. On
/// other platform, it will be ignored.
public enum UniWebViewTransitionEdge {
	/// No transition will be performed.
	None,
	/// Apply a transition that is applied from or to the top edge.
	Top,
	/// Apply a transition that is applied from or to the left edge.
	Left,
	/// Apply a transition that is applied from or to the bottom edge.
	Bottom,
	/// Apply a transition that is applied from or to the right edge.
	Right
}

/// Specify how the UniWebView adjust its inset of content and scroll indicator.
///
/// See [UIScrollView's contentInsetAdjustmentBehavior](https://developer.apple.com/documentation/uikit/uiscrollview/2887498-contentinsetadjustmentbehavior)
/// 
/// This enum is currently only useful for iOS 11.0 or later. On other platform or iOS version, it
/// will be ignored.
public enum UniWebViewContentInsetAdjustmentBehavior {
	/// Specifies the value returned by the contentInsetAdjustmentBehavior property of the web view's 
	/// underlying scroll view.
	Automatic,
	/// In iOS 11 and later, specifies that content scrolls inside the safe area of the enclosing scroll view. Same as `UIScrollView.ContentInsetAdjustmentBehavior.scrollableAxes`.
	ScrollableAxes,
	/// (DEFAULT) In iOS 11 and later, specifies that content never insets for safe areas or the scroll indicator. Same as `UIScrollView.ContentInsetAdjustmentBehavior.never`.
	Never,
	/// In iOS 11 and later, specifies that content always insets to the safe area or scroll indicator.
	Always
}
