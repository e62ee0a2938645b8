namespace GalriNix {
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using EForms;
    using CStock;

	/// <summary>
	/// StatusBarPanel which provides a clock functionality
	/// </summary>
	public class StatusBarPanelClock : EForms.StatusBarPanel{
        private System.Windows.Forms.Timer timer;
        private int timeZone;
        public string CurrentDate;

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so Text can be set directly. The panel
        /// shows no time until the first tick, one second after start.
        /// </summary>
        public StatusBarPanelClock() {
            timer = new System.Windows.Forms.Timer();
            timer.Tick+=new EventHandler(TimerOnTick);
            timer.Interval = 1000;
            timer.Start();

            timeZone = 1;
            Width = 100;
        }

        private void TimerOnTick(Object obj, EventArgs ea) {
            String s;
		
            if(timeZone == 1) {
                s = DateTime.Now.ToString("T");    
                Text = "Berlin: " + s;
            }

            // New York is shown as local time minus six hours. Any TimeZone other than 1 or -5
            // leaves the last text unchanged.
            if(timeZone == -5) {
                DateTime d = DateTime.Now;
                TimeSpan tp = new TimeSpan(0, 6, 0, 0, 0);
                d = d.Subtract(tp);
                s =d.ToString("T");    
                Text = "NewYork: " + s;
            }
        }

        public int TimeZone {
            get { return timeZone; }
            set { timeZone = value; }
        }
    }
}
