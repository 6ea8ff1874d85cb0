/*
 * Runs PanelBasic.ReadSleepGroupWhenSearch as a CustomTask on the object passed to the
 * constructor.
 */
using CommonUserControl;
using System;
using System.Diagnostics;


namespace DeviceCommon
{
    public class ReadSleepGroupThRead : CustomTask
    {
        public ReadSleepGroupThRead(object obj)
            : base(obj)
        {

        }
        /// <summary>
        /// Objects that are not a PanelBasic are ignored. Any exception is written to debug output
        /// and is not rethrown.
        /// </summary>
        protected override void PerformTask(object obj)
        {
            try
            {
                if (obj is PanelBasic)
                {
                    (obj as PanelBasic).ReadSleepGroupWhenSearch();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
    }
}
