public enum ePilotSkill
{
	pilotType,
	gunnerType,
	navigatorType,
	bombardierType
}

public enum ePilotState
{
	readyForAction,
	inPlane,
	wounded,
	inBase = readyForAction
}

// Order matches BaseStructures' arrays.
public enum eBuilding
{
	hangar,
	workshop,
	barracks,
	fuelTank,
	baloon,
	aa
}

// dc halves building prices, planeDiscount halves plane prices, surgeon heals the wounded.
public enum eBooster
{
	dc,
	planeDiscount,
	repairDiscount,
	surgeon
}

// Tutorial steps that BaseButton.requiredTutorial compares with Tutorial.GetStep().
public enum eTutorial
{
	none = 0,
	pilots = 57,
	finished = 100
}
