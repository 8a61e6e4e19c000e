/*
 * Holds the descriptive record of one test (company and owner contact data, machine, operator and
 * test plan, injector and vehicle data, customer references, a comment and an overall status) and
 * copies it to and from the document held in the inherited XDoc. The constructor gives every
 * property a blank or placeholder value. Write stores each property as text under Xpath plus
 * "<Name>/Value", and Read loads the same keys back with typed GetValue calls. Both methods do
 * nothing until XDoc has been set.
 */
namespace AllBenchEUI.TestDataTypes
{
    /// <summary>
    /// Each key used in Write has a matching key in Read, named after its property, so adding or
    /// renaming a property needs matching changes in the constructor, Write and Read to round-trip.
    /// </summary>
    public class TestDetails : Entity
    {
        public string CompanyName { get; set; }

        public string OwnerName { get; set; }

        public string OwnerNum { get; set; }

        public string Town { get; set; }

        public string Street { get; set; }

        public string County { get; set; }

        public string PostCode { get; set; }

        public string ReferenceNum { get; set; }

        public string TelephoneNum { get; set; }

        public string FaxNum { get; set; }

        public string EmailAddress { get; set; }

        public string MachineSN { get; set; }

        public string Operator { get; set; }

        public string TestPlan { get; set; }

        public string VehicleMan { get; set; }

        public string InjectorType { get; set; }

        public double PlungerArea { get; set; }

        /// <summary>
        /// Kept as free text, not as a System.DateTime; inside this class the simple name DateTime
        /// refers to this property, so the framework type would need its full name here.
        /// </summary>
        public string DateTime { get; set; }

        public string CustomerName { get; set; }

        public string CustomerRef { get; set; }

        public string TestComment { get; set; }

        public string InjectorSN { get; set; }

        public string VehicleMake { get; set; }

        public string ModelRange { get; set; }

        public double EngineSize { get; set; }

        public int OverTestStatus { get; set; }

        /// <summary>
        /// Gives every string property a non-null value, so Write can run on a fresh instance, and
        /// starts both doubles at zero.
        /// </summary>
        public TestDetails()
        {
            this.CompanyName = string.Empty;
            this.OwnerName = string.Empty;
            this.OwnerNum = string.Empty;
            this.Town = string.Empty;
            this.Street = string.Empty;
            this.County = string.Empty;
            this.PostCode = string.Empty;
            this.ReferenceNum = string.Empty;
            this.TelephoneNum = string.Empty;
            this.FaxNum = string.Empty;
            this.EmailAddress = string.Empty;
            this.MachineSN = string.Empty;
            this.Operator = string.Empty;
            this.TestPlan = string.Empty;
            this.VehicleMan = string.Empty;
            this.InjectorType = string.Empty;
            this.PlungerArea = 0.0;
            // A format mask rather than a real timestamp; it stays as this layout text until a
            // caller or Read replaces it.
            this.DateTime = "DD/MM/YYYY hh:mm:ss";
            this.CustomerName = string.Empty;
            this.CustomerRef = string.Empty;
            this.TestComment = string.Empty;
            this.InjectorSN = string.Empty;
            this.VehicleMake = string.Empty;
            this.ModelRange = string.Empty;
            this.EngineSize = 0.0;
            this.OverTestStatus = 4;
        }

        /// <summary>
        /// Each key is built by appending "&lt;Name&gt;/Value" to Xpath with no separator added, so
        /// Xpath must already end where the child name belongs; for example, Xpath "Test/Details/"
        /// gives "Test/Details/CompanyName/Value".
        /// </summary>
        public override void Write()
        {
            // With no document attached, the call returns and nothing is stored.
            if (this.XDoc != null)
            {
                this.XDoc.SetValue(Xpath + "CompanyName/Value", CompanyName);

                this.XDoc.SetValue(Xpath + "OwnerName/Value", OwnerName);

                this.XDoc.SetValue(Xpath + "OwnerNum/Value", OwnerNum);

                this.XDoc.SetValue(Xpath + "Street/Value", Street);

                this.XDoc.SetValue(Xpath + "Town/Value", Town);

                this.XDoc.SetValue(Xpath + "County/Value", County);

                this.XDoc.SetValue(Xpath + "PostCode/Value", PostCode);

                this.XDoc.SetValue(Xpath + "ReferenceNum/Value", ReferenceNum);

                this.XDoc.SetValue(Xpath + "TelephoneNum/Value", TelephoneNum);

                this.XDoc.SetValue(Xpath + "FaxNum/Value", FaxNum);

                this.XDoc.SetValue(Xpath + "EmailAddress/Value", EmailAddress);

                this.XDoc.SetValue(Xpath + "MachineSN/Value", MachineSN);

                this.XDoc.SetValue(Xpath + "Operator/Value", Operator);

                this.XDoc.SetValue(Xpath + "TestPlan/Value", TestPlan);

                this.XDoc.SetValue(Xpath + "VehicleMan/Value", VehicleMan);

                this.XDoc.SetValue(Xpath + "InjectorType/Value", this.InjectorType);

                // Doubles and the int go through their default ToString, and Read parses that same
                // text with GetValue<double> or GetValue<int>, so the two formats have to agree.
                this.XDoc.SetValue(Xpath + "PlungerArea/Value", PlungerArea.ToString());

                this.XDoc.SetValue(Xpath + "DateTime/Value", DateTime);

                this.XDoc.SetValue(Xpath + "CustomerName/Value", CustomerName);

                this.XDoc.SetValue(Xpath + "CustomerRef/Value", CustomerRef);

                this.XDoc.SetValue(Xpath + "TestComment/Value", TestComment);

                this.XDoc.SetValue(Xpath + "InjectorSN/Value", InjectorSN);

                this.XDoc.SetValue(Xpath + "VehicleMake/Value", VehicleMake);

                this.XDoc.SetValue(Xpath + "ModelRange/Value", ModelRange);

                this.XDoc.SetValue(Xpath + "EngineSize/Value", EngineSize.ToString());

                this.XDoc.SetValue(Xpath + "OverTestStatus/Value", OverTestStatus.ToString());
            }
        }

        /// <summary>
        /// Overwrites every property with the value found under the key Write uses. Whatever
        /// GetValue returns for a key replaces the constructor default.
        /// </summary>
        public override void Read()
        {
            // Without a document, the constructor defaults or values set earlier are left as they
            // are.
            if (this.XDoc != null)
            {
                this.CompanyName = XDoc.GetValue<string>(Xpath + "CompanyName/Value");

                this.OwnerName = XDoc.GetValue<string>(Xpath + "OwnerName/Value");

                this.OwnerNum = XDoc.GetValue<string>(Xpath + "OwnerNum/Value");

                this.Street = XDoc.GetValue<string>(Xpath + "Street/Value");

                this.Town = XDoc.GetValue<string>(Xpath + "Town/Value");

                this.County = XDoc.GetValue<string>(Xpath + "County/Value");

                this.PostCode = XDoc.GetValue<string>(Xpath + "PostCode/Value");

                this.ReferenceNum = XDoc.GetValue<string>(Xpath + "ReferenceNum/Value");

                this.TelephoneNum = XDoc.GetValue<string>(Xpath + "TelephoneNum/Value");

                this.FaxNum = XDoc.GetValue<string>(Xpath + "FaxNum/Value");

                this.EmailAddress = XDoc.GetValue<string>(Xpath + "EmailAddress/Value");

                this.MachineSN = XDoc.GetValue<string>(Xpath + "MachineSN/Value");

                this.Operator = XDoc.GetValue<string>(Xpath + "Operator/Value");

                this.TestPlan = XDoc.GetValue<string>(Xpath + "TestPlan/Value");

                this.VehicleMan = XDoc.GetValue<string>(Xpath + "VehicleMan/Value");

                this.InjectorType = XDoc.GetValue<string>(Xpath + "InjectorType/Value");

                // PlungerArea, EngineSize and OverTestStatus are the only non-string fields, so
                // these are the only reads that convert text to a number.
                this.PlungerArea = XDoc.GetValue<double>(Xpath + "PlungerArea/Value");

                this.DateTime = XDoc.GetValue<string>(Xpath + "DateTime/Value");

                this.CustomerName = XDoc.GetValue<string>(Xpath + "CustomerName/Value");

                this.CustomerRef = XDoc.GetValue<string>(Xpath + "CustomerRef/Value");

                this.TestComment = XDoc.GetValue<string>(Xpath + "TestComment/Value");

                this.InjectorSN = XDoc.GetValue<string>(Xpath + "InjectorSN/Value");

                this.VehicleMake = XDoc.GetValue<string>(Xpath + "VehicleMake/Value");

                this.ModelRange = XDoc.GetValue<string>(Xpath + "ModelRange/Value");

                this.EngineSize = XDoc.GetValue<double>(Xpath + "EngineSize/Value");

                this.OverTestStatus = XDoc.GetValue<int>(Xpath + "OverTestStatus/Value");
            }
        }
    }
}
