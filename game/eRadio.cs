/// <summary>
/// Radio.Message queues these as the clip Message/&lt;name&gt; in the language folder.
/// </summary>
public enum eRadio
{
	bombDropped,
	pilotRecruited,
	pilotAssignedToPlane
}
