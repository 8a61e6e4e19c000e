using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Torvomex.Library
{
	public static class Localise
	{
		#region Constants
		const string m_DefaultLanguage = "EN"; //Language used to identify the untranslated strings
		const string m_DefaultLangName = "English";  //Name for the language embedded in the resource
		const string m_DefaultCulture = "en-GB";     //Name of the culture to use
		const string m_LangFileType = ".xml";
		const string m_TextSection = "__Main__"; //Default String Table

		const string m_IdItem        = "LangID";   //The attributes describing the translated file    
		#endregion Constants

		#region Fields
		static Dictionary<string,string> stringTableLocal ;
		static Dictionary<string,string> stringTableDefault;
		static string m_LangID;
		static string m_LangName;
		static string m_langEnglishName;
		static string m_CultureID;
		static string m_LangFilePath;
		static Dictionary<string, string> LanguageNameSet;
		static Dictionary<Control,string> m_FixedIdSet;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Currently defined language
		/// </summary>
		public static string LangID{ get{ return m_LangID;} }
		
		/// <summary>
		/// The name of the currently defined local file
		/// </summary>
		public static string LanguageName { get { return m_LangName; } }

		/// <summary>
		/// The English name of the currently defined local file
		/// </summary>
		public static string LanguageEnglishName { get { return m_langEnglishName; } }

		/// <summary>
		/// The name of the local culture for the currently defined local file
		/// </summary>
		public static string CultureID { get { return m_CultureID; } }
		#endregion Properties

		#region Public Methods
		/// <summary>
		/// Load the string table for the local language
		/// </summary>
		/// <param name="LangPath">The path to where the Language files are stored</param>
		/// <param name="LangID">The ID the File to use for translation</param>
		public static void Initialise(string LangPath, string LangID)
		{
			m_LangFilePath = LangPath + "\\";
			m_LangID = LangID;
			stringTableLocal = new Dictionary<string, string>();
			// Both tables are the same dictionary until a non-English language is chosen, so a
			// lookup falls back to the local table itself when the language is English.
			stringTableDefault = stringTableLocal;
			LoadTable(m_LangFilePath + m_LangID + m_LangFileType, stringTableLocal);

			if (m_LangID != m_DefaultLanguage)
			{
				stringTableDefault = new Dictionary<string, string>();
				// The English file name is fixed here, so it must stay in step with
				// m_DefaultLanguage and m_LangFileType.
				LoadTable(m_LangFilePath + @"EN.xml", stringTableDefault);
			}

			m_LangName = GetLanguageName(m_LangID);
			m_CultureID = GetCultureName(m_LangID);
			m_langEnglishName = GetLanguageEnglishName(m_LangID);
			if (m_FixedIdSet == null)
			{
				m_FixedIdSet = new Dictionary<Control, string>();
			}
		}

		/// <summary>
		/// Return the local language string for a property identified by ItemID.
		/// If the local language file does not hold it, return the string from the English file,
		/// If neither holds it, the method returns the input
		/// </summary>
		/// <param name="ItemID">The string ID for which to return the language string</param>
		/// <returns>String requested</returns>
		public static string Translate(string ItemID)
		{
			string returnItem = ItemID;
			// Only texts beginning with "@" are looked up; any other text, and every text before
			// Initialise, comes back unchanged. A null ItemID throws.
			if (stringTableLocal != null && ItemID.StartsWith("@"))
			{
				// Keys are stored as "section::id", so "@Save" is looked up as "__Main__::@Save".
				string fullItem = m_TextSection + "::" + ItemID;
				if (stringTableLocal.ContainsKey(fullItem))
				{
					returnItem = stringTableLocal[fullItem].Trim();
				}
				else if (stringTableDefault.ContainsKey(fullItem))
				{
					returnItem = stringTableDefault[fullItem].Trim();
				}
			}
			return returnItem;
		}

		/// <summary>
		/// Return the default language string for a property identified by ItemID.
		/// </summary>
		/// <param name="ItemID">The string ID for which to return the language string</param>
		/// <returns>String requested</returns>
		public static string TranslateToDefault(string ItemID)
		{
			string returnItem = ItemID;
			if (stringTableDefault != null && ItemID.StartsWith("@"))
			{
				string fullItem = m_TextSection + "::" + ItemID;
				if (stringTableDefault.ContainsKey(fullItem))
				{
					returnItem = stringTableDefault[fullItem].Trim();
				}
			}
			return returnItem;
		}

		/// <summary>
		/// Translate for all elements within this control and the control itself
		/// </summary>
		/// <param name="parent">The control to translate</param>
		public static void Translate(Control parent)
		{ 
			if (stringTableLocal != null)
			{
				foreach (Control childControl in GetChildControls(parent,null))
				{
					try
					{
						if (childControl.Text.StartsWith("@"))
						{
							//To enable subsequent translations in different languages
							if (!m_FixedIdSet.ContainsKey(childControl))
							{
								m_FixedIdSet.Add(childControl, childControl.Text);
							}
							childControl.Text = Localise.Translate(childControl.Text);
						}
						else if (m_FixedIdSet.ContainsKey(childControl))
						{
							string idStr = m_FixedIdSet[childControl].Trim();
							childControl.Text = Localise.Translate(idStr);
						}
					}
					catch(NotSupportedException)
					{
						// Controls whose Text cannot be read or set are skipped without stopping
						// the rest of the walk.
						continue;
					}
				}
				try
				{
					// The parent is handled last and is not recorded in m_FixedIdSet, so Restore
					// never resets its caption.
					parent.Text = Localise.Translate(parent.Text);
				}
				catch (NotSupportedException)
				{
					
				}
			}
		}

		/// <summary>
		/// Puts back the stored "@" ids as captions and forgets those controls, so a later
		/// Translate records them again.
		/// </summary>
		public static void Restore(Control parent)
		{
			// Without a prior Initialise the set is null and nothing is restored.
			if (m_FixedIdSet != null)
			{
				foreach (Control childControl in GetChildControls(parent,null))
				{
					if (m_FixedIdSet.ContainsKey(childControl))
					{
						childControl.Text = m_FixedIdSet[childControl].Trim();
						m_FixedIdSet.Remove(childControl);
					}
				}
			}
		}
		#endregion PublicMethods

		#region Private Methods
		/// <summary>
		/// Each string needs a text element, and a comment element after it may be given; every
		/// string must sit inside a section with a name. A later id in the same section overwrites
		/// an earlier one.
		/// </summary>
		private static void LoadTable(string LanguageFile, Dictionary<string,string> table)
		{
			try
			{
				using (XmlReader r = XmlReader.Create(LanguageFile))
				{
					r.ReadToDescendant("section");
					do
					{
						//-> <section name="xxx">
						r.MoveToAttribute("name");
						string section = r.ReadContentAsString();

						r.MoveToElement();
						r.ReadToDescendant("string");
						do
						{
							//----> <string id = xxx >
							r.MoveToAttribute("id");
							string stringid = r.ReadContentAsString();
							r.MoveToElement();
							r.ReadToDescendant("text");
							//------> <text>...</text>
							string stringData = r.ReadElementContentAsString();
							//------> <comment>...</comment>
							// A read past an end tag already stands on the next element when no break
							// follows, or on the parent's end tag, and a sibling search passes both; so
							// each search here first looks where the reader stands.
							if (r.IsStartElement("comment") || (r.NodeType != XmlNodeType.EndElement && r.ReadToNextSibling("comment")))
							{
								r.ReadElementContentAsString();
							}
							//----> /string
							r.ReadEndElement();
							stringid = section + "::" + stringid;
							table[stringid] = stringData;

						}
						while (r.IsStartElement("string") || (r.NodeType != XmlNodeType.EndElement && r.ReadToNextSibling("string")));
						//-> /section
						r.ReadEndElement();
					}
					while (r.IsStartElement("section") || (r.NodeType != XmlNodeType.EndElement && r.ReadToNextSibling("section")));
				}
			}
			catch (XmlException e)
			{
				// Any other failure, including a missing file, is reported as an IOException that
				// does not carry the original error.
				throw new ApplicationException(string.Format("The file {0} is invalid.\n {1}", LanguageFile, e.Message));
			}
			catch
			{
				throw new System.IO.IOException(string.Format("Cannot open file {0}.", LanguageFile));
			}
		}
		/// <summary>
		/// Depth first: each control comes before its descendants. A null ctrlType takes every
		/// control.
		/// </summary>
		private static Control[] GetChildControls(Control ctrl, Type ctrlType)
		{
			ArrayList objs = new ArrayList();
			foreach (Control ctl in ctrl.Controls)
			{
				if (ctrlType == null || ctrlType.IsAssignableFrom(ctl.GetType()))
				{
					objs.Add(ctl);
				}
				objs.AddRange(GetChildControls(ctl, ctrlType));
			}
			return (Control[])objs.ToArray(typeof(Control));
		}
		
		/// <summary>
		/// Any failure to read the file or attribute leaves the English default name in place.
		/// </summary>
		private static string GetLanguageName(string ID)
		{
			string langName= m_DefaultLangName;
			string LanguageFile = m_LangFilePath + ID + m_LangFileType;
			try
			{
				using (XmlReader r = XmlReader.Create(LanguageFile))
				{
					r.ReadToDescendant("StringTable");
					r.MoveToAttribute("Language");
					langName = r.ReadContentAsString();
					r.Close();
				}
			}
			catch
			{
			}
			return langName;
		}
		private static string GetLanguageEnglishName(string ID)
		{
			string langName = m_DefaultLangName;
			string LanguageFile = m_LangFilePath + ID + m_LangFileType;
			try
			{
				using (XmlReader r = XmlReader.Create(LanguageFile))
				{
					r.ReadToDescendant("StringTable");
					r.MoveToAttribute("EnglishName");
					langName = r.ReadContentAsString();
					r.Close();
				}
			}
			catch
			{
			}
			return langName;
		}
		private static string GetCultureName(string ID)
		{
			string cultureName = m_DefaultCulture;
			string LanguageFile = m_LangFilePath + ID + m_LangFileType;
			try
			{
				using (XmlReader r = XmlReader.Create(LanguageFile))
				{
					r.ReadToDescendant("StringTable");
					r.MoveToAttribute("Culture");
					cultureName = r.ReadContentAsString();
					r.Close();
				}
			}
			catch
			{
			}
			return cultureName;
		}
		#endregion Private Methods

		#region Test Helpers

		public static string[] LanguageList()
		{
			// The map is rebuilt on every call, keyed by display name; two files with the same
			// name keep only the last one read.
			LanguageNameSet = new Dictionary<string, string>();
			DirectoryInfo di = new DirectoryInfo(m_LangFilePath);
			FileInfo[] LangFiles = di.GetFiles("*" + m_LangFileType);

			foreach (FileInfo fi in LangFiles)
			{
				try
				{
					// Drops the four characters of ".xml" to get the id, so "FR.xml" gives "FR".
					string LangID = fi.Name.Substring(0,fi.Name.Length - 4);
					string LangName = GetLanguageName(LangID);
					// A file that cannot be read still gives "English" from GetLanguageName and so
					// is listed under that name.
					if (LangName.Length > 0)
					{
						LanguageNameSet[LangName] = LangID;
					}
				}
				catch
				{
					//Ignore Failures
					continue;
				}
			}
			string[] Names = new string[LanguageNameSet.Count];
			int i = 0;
			foreach (string key in LanguageNameSet.Keys)
			{
				Names[i++] = key;
			}

			return Names;
		}

		public static string IDforLanguage(string name)
		{
			string ID = m_DefaultLanguage;
			if (LanguageNameSet == null)
			{
				// The list is built only on the first call, from the path set by Initialise.
				LanguageList();
			}

			if (LanguageNameSet.Count > 0)
			{
				// Throws KeyNotFoundException when name is not a listed language, unless the list
				// is empty.
				ID = LanguageNameSet[name];
			}
			
			return ID;
		}
		#endregion Test Helpers

	}
}
