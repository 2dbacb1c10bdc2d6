// Filled by a Condition_ method (e.g. BaseMenu.Condition_IsTutorialFinished).
public class ShowWhenScriptConditionResult
{
	public bool ret;
}
