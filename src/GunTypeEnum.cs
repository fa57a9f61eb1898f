/// <summary>
/// The two gun categories; a gun button passes one to UIController along with its gun index.
/// </summary>
public enum GunTypeEnum
{
    HandGun,
    Rifle
}
