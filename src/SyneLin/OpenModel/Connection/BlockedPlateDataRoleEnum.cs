namespace SyneLin.OpenModel.Connection
{
    public enum BlockedPlateDataRoleEnum
    {
        NONE,
    }
}
