/*
 * Shows the injector's cam type and position so the user can confirm them. When the page becomes
 * enabled, it loads injector 0's cam data into the combo box and position control, binds function
 * keys 1 and 2 to Yes and No, and prompts the user. Choosing a cam type swaps the picture, and the
 * position control is shown only for A242A114. Yes returns to the previous page, while No only
 * posts a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Torvomex.Library;


namespace AllBenchEUI
{
    public partial class Cam : BasePage
    {
        string ActionName_Yes = Localise.Translate("@Yes");
        string ActionName_No = Localise.Translate("@No");

        const int Btn_Yes = 1;
        const int Btn_No = 2;

        /// <summary>
        /// The values double as combo box indexes, so their order must match the designer's Items
        /// list.
        /// </summary>
        enum CamType
        {
            A242A114 = 0,
            A242A131 = 1
        }

        public Cam()
        {
            InitializeComponent();

            PageName = "Cam";
            PageLabel = Localise.Translate("@CamPageTitle");

            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);

            // Moving the index from -1 to 0 fires dspCamType_SelectedIndexChanged, so the picture
            // is set before the page is first shown.
            dspCamType.SelectedIndex = (int)CamType.A242A114;

            IntialisePagecontent();
        }

        void IntialisePagecontent()
        {
        }

        void SetPageState()
        {
        }

        void Page_EnabledChanged(Object sender, EventArgs e)
        {
            // On disable, only SetPageState runs; keys and narrative are set up only on enable.
            if (Enabled == true)
            {
                IntialisePagecontent();

                Narrative.ClearAll();

                // Key slots 1 and 2 are reused for Yes and No on this page.
                FnKeys.DefineKey(Btn_Yes, BasePage.GetPageLabel(ActionName_Yes), true, new ActionFn(YesAction));
                FnKeys.DefineKey(Btn_No, BasePage.GetPageLabel(ActionName_No), true, new ActionFn(NoAction));

                UpdateCamInfo();

                Narrative.AddMessage(Localise.Translate("@IsCamPosCorrect"));
            }

            SetPageState();
        }

        public override void RefreshData()
        {

        }

        void YesAction()
        {
            BasePage.BackToPreviousPage();
        }

        void NoAction()
        {
            Narrative.AddMessage(Localise.Translate("@SelectCorrectCamPos"));
        }

        /// <summary>
        /// Update Injector cam info
        /// </summary>
        void UpdateCamInfo()
        {
            InjectorInfo info = AppDat.GetInjInfo(0);

            // Any other string, including null or empty, selects A242A131.
            dspCamType.SelectedIndex = (info.CamType == "A242A114") ? (int)CamType.A242A114 : (int)CamType.A242A131;

            int pos = info.CamPos;      // 0 is invalid val
            // NumericUpDown.Value throws outside Minimum..Maximum (1..11), so 0 or 12 is shown as
            // 1.
            dspCamPos.Value = (pos >= 1 && pos <= 11) ? pos : 1;     
        }

        // Select Cam type
        private void dspCamType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox CurrType = (ComboBox)sender;

            switch (CurrType.SelectedIndex)
            {
                case (int)CamType.A242A114:
                    dspCamPicture.Image = AllBenchEUI.Properties.Resources.A242A114;
                    CamPosLabel.Visible = true;
                    dspCamPos.Visible = true;
                    break;

                case (int)CamType.A242A131:
                    dspCamPicture.Image = AllBenchEUI.Properties.Resources.A242A131;
                    CamPosLabel.Visible = false;
                    dspCamPos.Visible = false;
                    break;

                // An index of -1 leaves the picture and visibility unchanged.
                default:
                    break;
            }
        }

        
    }
}
