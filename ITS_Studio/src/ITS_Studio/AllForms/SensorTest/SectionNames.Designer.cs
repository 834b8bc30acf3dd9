namespace ITS_Studio.AllForms.SensorTest
{
    public enum SectionNames
    {
        [System.ComponentModel.Description("Default_FW_Fixed")]
        FW_Fixed,
        [System.ComponentModel.Description("Default_Power_Test")]
        Power_Test,
        [System.ComponentModel.Description("Default_P2P_Test")]
        P2P_Test
    }
}
