/*
 * Keeps the bench owner's details as static string fields, loaded from and saved to the XML file
 * named by ProgEnviron.OwnerInfoFile. The static constructor blanks every field and then calls
 * LoadData once. LoadData switches the thread culture to the file's culture and checks the header
 * signature. Only then does it bind one string entity per field to a fixed node name, read them
 * all, and copy the results into the fields. StoreData writes the header with its version, then
 * writes the same entities from the current field values.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Class that represents Owner Info part stored in settings file
    /// </summary>
    public static class OwnerInfo
    {
        /// <summary>
        /// Version stamped into the header by StoreData; LoadData does not compare it.
        /// </summary>
        const string XMLFILEVER = "1.00";

        /// <summary>
        /// Node names that LoadData and StoreData both bind to, so a rename must suit both
        /// directions at once.
        /// </summary>
        const string N_Name = "Name";
        const string N_Building = "Building";
        const string N_Street = "Street";
        const string N_Town = "Town";
        const string N_County = "County";
        const string N_Postcode = "Postcode";
        const string N_RefNo = "RefNo";
        const string N_Phone = "TelephoneNo";
        const string N_FaxNo = "FaxNo";
        const string N_Email = "EmailAddress";
        const string N_Web = "WebAddress";

        /// <summary>
        /// Current values; StoreData writes whatever these hold, and LoadData overwrites them only
        /// after a valid signature and a read that does not throw.
        /// </summary>
        public static string Name;
        public static string Building;
        public static string Street;
        public static string Town;
        public static string County;
        public static string Postcode;
        public static string RefNo;
        public static string TelephoneNo;
        public static string FaxNo;
        public static string EmailAddress;
        public static string WebAddress;

        private static string OwnerFileName;
        
        /// <summary>
        /// Runs once before the class is first used, so the fields are empty strings rather than
        /// null if the load fails.
        /// </summary>
        static OwnerInfo()
        {
            Name = "";
            Building = "";
            Street = "";
            Town = "";
            County = "";
            Postcode = "";
            RefNo = "";
            TelephoneNo = "";
            FaxNo = "";
            EmailAddress = "";
            WebAddress = "";

            //Get Bench Owner Details
            OwnerFileName = ProgEnviron.OwnerInfoFile;

            // The result is ignored here; a failure reaches the user only through the narrative
            // message or the message box inside LoadData.
            LoadData();
        }

        /// <summary>
        /// Load the owner Info Data from the settings file
        /// </summary>
        /// <returns></returns>
        public static bool LoadData()
        {
            // Sets current culture to be invariant so that the XML culture header is recognised when checked and read
            System.Globalization.CultureInfo _OldCulture = Thread.CurrentThread.CurrentCulture;
            // Starts true and becomes false on a bad signature or any exception.
            bool _ReturnValue = true;
            try
            {
                // Check the file culture and set current culture to match file
                string _Culture = XMLHeaderInfo.GetCultureXMLFile(OwnerFileName);

                // Set before the header and entities are read so that values are parsed under the
                // file's culture; the caller's culture was captured above and is restored in
                // finally, even when an exception is thrown.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(_Culture);

                // Get the XML information from the file
                XMLHeaderInfo _XMLHeader = new XMLHeaderInfo(OwnerFileName, XMLHeaderInfo.FileType.Owner);

                // On a bad signature nothing is read and the fields keep their earlier values.
                if (_XMLHeader.ValidSignature())
                {
                    //read owner info from settings file
                    OwnerFile OF = new OwnerFile(OwnerFileName);

                    //owner Info variables
                    TestDataTypes.GenericEntity<string> Name = new TestDataTypes.GenericEntity<string>();
                    // Each entity gets its node name and is registered; OF.Read later fills all
                    // eleven in one pass, so registration order does not pair an entity with its
                    // field.
                    Name.Xpath = N_Name;
                    OF.Add(Name);

                    TestDataTypes.GenericEntity<string> Building = new TestDataTypes.GenericEntity<string>();
                    Building.Xpath = N_Building;
                    OF.Add(Building);

                    TestDataTypes.GenericEntity<string> Street = new TestDataTypes.GenericEntity<string>();
                    Street.Xpath = N_Street;
                    OF.Add(Street);

                    TestDataTypes.GenericEntity<string> Town = new TestDataTypes.GenericEntity<string>();
                    Town.Xpath = N_Town;
                    OF.Add(Town);

                    TestDataTypes.GenericEntity<string> County = new TestDataTypes.GenericEntity<string>();
                    County.Xpath = N_County;
                    OF.Add(County);

                    TestDataTypes.GenericEntity<string> Postcode = new TestDataTypes.GenericEntity<string>();
                    Postcode.Xpath = N_Postcode;
                    OF.Add(Postcode);

                    TestDataTypes.GenericEntity<string> RefNo = new TestDataTypes.GenericEntity<string>();
                    RefNo.Xpath = N_RefNo;
                    OF.Add(RefNo);

                    TestDataTypes.GenericEntity<string> TelephoneNo = new TestDataTypes.GenericEntity<string>();
                    TelephoneNo.Xpath = N_Phone;
                    OF.Add(TelephoneNo);

                    TestDataTypes.GenericEntity<string> FaxNo = new TestDataTypes.GenericEntity<string>();
                    FaxNo.Xpath = N_FaxNo;
                    OF.Add(FaxNo);

                    TestDataTypes.GenericEntity<string> EmailAddress = new TestDataTypes.GenericEntity<string>();
                    EmailAddress.Xpath = N_Email;
                    OF.Add(EmailAddress);

                    TestDataTypes.GenericEntity<string> WebAddress = new TestDataTypes.GenericEntity<string>();
                    WebAddress.Xpath = N_Web;
                    OF.Add(WebAddress);

                    // Binds each registered entity to the file's document and reads its value.
                    OF.Read();

                    // Qualified with the class name because the locals declared above share these
                    // names and hide the static fields.
                    OwnerInfo.Name = Name.Entity;
                    OwnerInfo.Building = Building.Entity;
                    OwnerInfo.Street = Street.Entity;
                    OwnerInfo.Town = Town.Entity;
                    OwnerInfo.County = County.Entity;
                    OwnerInfo.Postcode = Postcode.Entity;
                    OwnerInfo.RefNo = RefNo.Entity;
                    OwnerInfo.TelephoneNo = TelephoneNo.Entity;
                    OwnerInfo.FaxNo = FaxNo.Entity;
                    OwnerInfo.EmailAddress = EmailAddress.Entity;
                    OwnerInfo.WebAddress = WebAddress.Entity;
                }
                else
                {
                    //invalid signature
                    _ReturnValue = false;
                    // Reported as a narrative message rather than a dialog, and the method returns
                    // false.
                    Narrative.Message(Localise.Translate("@XMLSignError"));
                }

            }
            catch (System.Exception ex)
            {
                // Covers failures in the culture lookup, the header and the read alike; the fields
                // are left as they were.
                _ReturnValue = false;
                MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Restore the original culture
                Thread.CurrentThread.CurrentCulture = _OldCulture;
            }

            // True only when the signature was valid and no exception was thrown.
            return _ReturnValue;
        }

        /// <summary>
        /// Save the owner settings.
        /// </summary>
        public static void StoreData()
        {
            // Nothing is returned; a failure is shown only as a warning box, so callers cannot
            // tell whether the save happened.
            try
            {
                XMLHeaderInfo _XMLHeader = new XMLHeaderInfo(OwnerFileName, XMLHeaderInfo.FileType.Owner);
                _XMLHeader.Version = OwnerInfo.XMLFILEVER;
                // The header, with its version, is saved before the OwnerFile is opened for the
                // data entities.
                _XMLHeader.SaveXMLHeader();

                //write device info to settings file
                OwnerFile OF = new OwnerFile(OwnerFileName);

                //owner Info variables
                TestDataTypes.GenericEntity<string> Name = new TestDataTypes.GenericEntity<String>(OwnerInfo.Name);
                // Entities are built from the current field values; Save binds each one to the
                // document, writes it, then commits the file once.
                Name.Xpath = N_Name;
                OF.Add(Name);

                TestDataTypes.GenericEntity<string> Building = new TestDataTypes.GenericEntity<string>(OwnerInfo.Building);
                Building.Xpath = N_Building;
                OF.Add(Building);

                TestDataTypes.GenericEntity<string> Street = new TestDataTypes.GenericEntity<string>(OwnerInfo.Street);
                Street.Xpath = N_Street;
                OF.Add(Street);

                TestDataTypes.GenericEntity<string> Town = new TestDataTypes.GenericEntity<string>(OwnerInfo.Town);
                Town.Xpath = N_Town;
                OF.Add(Town);

                TestDataTypes.GenericEntity<string> County = new TestDataTypes.GenericEntity<string>(OwnerInfo.County);
                County.Xpath = N_County;
                OF.Add(County);

                TestDataTypes.GenericEntity<string> Postcode = new TestDataTypes.GenericEntity<string>(OwnerInfo.Postcode);
                Postcode.Xpath = N_Postcode;
                OF.Add(Postcode);

                TestDataTypes.GenericEntity<string> RefNo = new TestDataTypes.GenericEntity<string>(OwnerInfo.RefNo);
                RefNo.Xpath = N_RefNo;
                OF.Add(RefNo);

                TestDataTypes.GenericEntity<string> TelephoneNo = new TestDataTypes.GenericEntity<string>(OwnerInfo.TelephoneNo);
                TelephoneNo.Xpath = N_Phone;
                OF.Add(TelephoneNo);

                TestDataTypes.GenericEntity<string> FaxNo = new TestDataTypes.GenericEntity<string>(OwnerInfo.FaxNo);
                FaxNo.Xpath = N_FaxNo;
                OF.Add(FaxNo);

                TestDataTypes.GenericEntity<string> EmailAddress = new TestDataTypes.GenericEntity<string>(OwnerInfo.EmailAddress);
                EmailAddress.Xpath = N_Email;
                OF.Add(EmailAddress);

                TestDataTypes.GenericEntity<string> WebAddress = new TestDataTypes.GenericEntity<string>(OwnerInfo.WebAddress);
                WebAddress.Xpath = N_Web;
                OF.Add(WebAddress);

                // Writes every registered entity and commits the document in one step.
                OF.Save();
            }
            catch (System.Exception ex)
            {
                // A warning icon is used here, whereas a load failure uses the hand icon.
                MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
