namespace Pokemon
{
    /// <summary>
    /// The server's own settings, read by Configuration&lt;AppSetting&gt; from AppSetting.json:
    /// the app id and the report address of the "wb" platform that MakeReport_WB reports
    /// role creation, login and logout to.
    /// </summary>
    public class AppSetting
    {
        public string wb_app_id;
        public string wb_data_report;
    }
}
