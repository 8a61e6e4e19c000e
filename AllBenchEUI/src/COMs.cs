using System;
using Torvomex.Library;
using System.Windows.Forms;                 // For DialogResult

namespace AllBenchEUI
{
    // Class for handling the ACB2 COM commands
    static class COMs
    {
        #region Events
        // Delegates

        // Event handlers for communications
        public delegate void CommsOpenEvent();
        public static event CommsOpenEvent OnCommsOpen;

        public delegate void CommsClosedEvent();
        public static event CommsClosedEvent OnCommsClosed;

        #endregion

        #region Properties
        public static ACB2 ACB
        {
            get { return m_acb; }
        }


        public static DevAPI commsLink
        {
            get { return m_link; }
        }


        public static bool ImageUpdate { get; set; }

        public static bool linkOpen
        {
            get { return m_linkOpen; }
        }
        #endregion


        #region Private Properties
        private static ACB2 m_acb = null;
        private static DevAPI m_link = null;
        private static bool m_linkOpen = false;
        private static ACB2_Parameters_101 m_boardParams;

        // COMMS control
        enum CommsState { Idle, Connecting, Connected, Lost };
        /// <summary>
        /// Starts in Connecting so the first tick tries to open the link straight away.
        /// </summary>
        static private CommsState m_linkState = COMs.CommsState.Connecting;
        
        #endregion


        #region Public Methods
        /// <summary>
        /// Guards against the next scheduled tick re-entering MaintainComms while a connect attempt
        /// is still running.
        /// </summary>
        static private bool m_connectStarted = false;
        static private int m_retryCounter = 0;
        static private int m_delayCounter = 0;
        static private int m_connectAttempts = 0;
        static private AlertMessage m_commsAlert = null;


        // Maintain communications with ACB2
        public static void MaintainComms()
        {
            if (m_connectStarted == true)
                return;

            switch (m_linkState)
            {
                case CommsState.Idle:
                    // Post-increment means the state moves on once the counter has reached 3
                    // before this tick, so roughly four ticks pass in Idle between connect rounds.
                    if (m_delayCounter++ >= 3)
                    {
                        m_linkState = CommsState.Connecting;
                        m_delayCounter = 0;
                    }

                    // After three failed rounds the operator is alerted; the alert is created only
                    // once, because m_commsAlert stays set until its callback clears it.
                    if (m_connectAttempts >= 3)
                    {
                        if (m_commsAlert == null)
                        {
                            m_commsAlert = new AlertMessage(Localise.Translate("@AttemptConnect") + "\n" + Localise.Translate("@CheckEUIController"),
                                                            Localise.Translate("@AttemptConnect"), new AlertMessage.AlertMessageClosed(commsAlertCallback), AlertMessage.Mode.OK, AlertMessage.MessageIcon.EXCLAMATION);

                            m_commsAlert.BringToFront();
                            m_commsAlert.TopMost = true;
                            // ShowDialog blocks this tick until the operator closes the alert.
                            m_commsAlert.ShowDialog();
                        }
                    }
                    break;
                
                // Attempt to Open comms
                
                case CommsState.Connecting:
                    m_connectStarted = true;

                    // Any half-open link is closed first so Open always starts from fresh objects.
                    if (m_link != null)
                        Close();
                    
                    if (Open() == true)
                    {
                        if (OnCommsOpen != null)
                            OnCommsOpen();

                        // The state becomes Connected only if the board also accepts
                        // initialisation; an open link alone is not enough.
                        if (ResetACB2() == true)
                            m_linkState = CommsState.Connected;
                    }

                    // Retry connecting 
                    if (m_linkState != CommsState.Connected && ++m_retryCounter > 2)
                    {
                        m_linkState = CommsState.Idle;
                        m_retryCounter = 0;
                        m_connectAttempts++;
                    }

                    m_connectStarted = false;

                    break;

                // When we are connected clear
                case CommsState.Connected:
                    m_retryCounter = 0;
                    m_connectAttempts = 0;
                    // m_linkOpen is only set here, on the tick after a successful connect, so
                    // image feedback does not start until then.
                    m_linkOpen = true;
                    break;

                // This is when Comms has been lost for some reason
                case CommsState.Lost:
                    m_retryCounter = 0;

                    // Reached from AtComError; the link is closed before OnCommsClosed subscribers
                    // are told, then the normal reconnect cycle resumes from Idle.
                    if (m_linkOpen == true)
                        Close();

                    // Product owner needs to know
                    if (OnCommsClosed != null)
                        OnCommsClosed();

                    m_linkState = CommsState.Idle;

                    break;
            }

        }


        // Open comms to ACBII board
        private static bool Open()
        {
            bool _result = false;

            try
            {
                string server = Machineinfo.IPAddress;
                long _port = Machineinfo.NetPort;

                // An all-zero address in the settings means the controller is on this machine.
                if (server == "0.0.0.0")
                    server = "localhost";

                // Open TCP communications link
                m_link = new NetTcpDev();

                m_acb = new ACB2(m_link);

                // Open link to systems
                _result = m_link.Open(_port, server);

                // Parameters section
                m_boardParams = new ACB2_Parameters_101();
                // Parameters and handlers are attached even when Open fails, because the objects
                // are created before the result is known.
                m_acb.Parameters = m_boardParams;

                // Define event handlers
                m_acb.OnComError += new ACB2.ComErrorFn(AtComError);
                m_acb.OnComTimeout += new ACB2.ComTimeoutFn(AtComTimeout);
            }
            catch(Exception)
            {
            }

            // Any exception leaves the result false, which the caller treats as a failed try.
            return _result;
        }


        // Close the comms links
        public static void Close()
        {
            try
            {
                if (m_link != null)
                    m_link.Close();
            }
            catch(Exception)
            {
            }
            finally
            {
                // Cleared in finally so the references are dropped even if closing the link
                // throws.
                m_acb = null;
                m_linkOpen = false;
                m_link = null;
                // Commands must not keep a reference to a board object that has been discarded.
                ACBCommand.ClearACB2Ref();
            }
        }

        // Dispatcher specific to this page - this is to do with
        // processing of the incoming image feedback data
        // in response to trace upload command
        public static void ACBImageFeedback()
        {
            // Record when the image was last updated
            if (m_linkOpen == true && m_acb.ReadFeedbackImage() == true)
            {
                ImageUpdate = true;

                // If board was reset we need to send INIT command for it to continue to respond
                if (m_acb.Status.ResetComplete == true)
                {
                    if (m_resetAlertBox == null)
                    {
                        m_resetAlertBox = new AlertMessage(m_resetMsg,
                                                            m_resetMsg, new AlertMessage.AlertMessageClosed(resetAlertCallBack), AlertMessage.Mode.OK, AlertMessage.MessageIcon.EXCLAMATION);

                        m_resetAlertBox.BringToFront();
                        m_resetAlertBox.TopMost = true;
                        m_resetAlertBox.ShowDialog();
                    }
                }
            }
        }

        static AlertMessage m_resetAlertBox = null;
        static string m_resetMsg = Localise.Translate("@BoardResetReceived");

        private static void resetAlertCallBack(AlertMessage box, DialogResult result)
        {
            // Forcing Connecting makes the next MaintainComms tick close, reopen and reinitialise
            // the board.
            m_linkState = COMs.CommsState.Connecting;
            m_resetAlertBox = null;
        }

        // Dummy stub for the callback, all that is required is for the alert box to be closed. 
        // Dereference to create another one
        private static void commsAlertCallback(AlertMessage box, DialogResult result)
        {
            m_commsAlert = null;
            // Resetting the counter gives the operator three more rounds before the alert is shown
            // again.
            m_connectAttempts = 0;
        }

        // Reset the status info
        public static void ResetStatus()
        {
            if (m_linkOpen == true)
                m_acb.Status.Clear();
        }

        // ResetACB2 - will reset the ACB2 board
        public static bool ResetACB2()
        {
            return ACBCommand.InitialiseACB2(m_acb);
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Report on comms timeout
        /// </summary>
        private static void AtComTimeout(object sender)
        {
            Narrative.AddMessage(Localise.Translate("@CommsTimeout"));
        }


        /// <summary>
        /// Report on unexpected return
        /// </summary>
        /// <param name="err">Type of Error</param>
        private static void AtComError(object sender, DevAPI.CommError err)
        {
            Narrative.AddMessage(Localise.Translate("@CommsError:") + err.ToString());

            // Only the state is changed here; the actual close happens on the next MaintainComms
            // tick.
            m_linkState = COMs.CommsState.Lost;
        }

        #endregion
    }
}
