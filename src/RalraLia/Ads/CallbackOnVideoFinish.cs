namespace RalraLia.Ads
{
	/// <summary>
	/// Told whether the rewarded video was watched to the end.
	/// </summary>
	public delegate void CallbackOnVideoFinish(bool isfinished);
}
