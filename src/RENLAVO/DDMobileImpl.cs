namespace RENLAVO
{
    /// <summary>
    /// The mobile build: Appodeal ads, and the editor implementations for purchases, log, rate and
    /// more apps. Created once by DDInterface.sInstance, which is when the startup report goes out.
    /// </summary>
    class DDMobileImpl : DDImpl<DDEmptyIAP, DDAppodealAD, DDEmptyLog, DDEmptyRATE, DDEmptyMoreApps>
    {
        public DDMobileImpl()
        {
            _DDUploadInfo.UploadStartupEvent();
            DDApplicationFocus.sInstance.AddApplicationFocusCallback((bool aHasFocus) =>
            {
                if (aHasFocus)
                {
                    _DDUploadInfo.UploadResumeEvent();
                }
            });
        }
    }
}
