/*
 * Keeps program settings in an XML file whose Config root holds Parameter elements, each with a
 * Name and a Value attribute. OpenXML sets the file path, then either creates the directory and an
 * empty Config file or loads the existing file into the shared ConfigXML document. ReReadXML
 * repeats that load later. Getters find a parameter by Name, and the overloads that take a default
 * add a missing parameter with that default and save it at once. Setters update or add the
 * parameter and then write the whole document back to XmlFileName, storing integers as decimal
 * text and booleans as "1" or "0".
 */
using System;
using System.IO;
using System.Xml;


namespace ConfigHandler
{
	public class ConfigFileHandler
	{
		//--------------------------------------------------------------------
		public bool ReReadXML() {
		  bool res;
          
          res = false;

  		  if (!File.Exists(this.XmlFileName))
		  {
			  this.ConfigXML = new XmlDocument(); 
			  this.ConfigXML.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Config></Config>");
       	      this.ConfigXML.Save(this.XmlFileName);
		  }
		  else
		  {
			  this.ConfigXML.Load(this.XmlFileName);
		  }

		  return res;
        }

		//--------------------------------------------------------------------
		public bool OpenXML(string CDir, string CFile)
		{
		  bool res;
          
          res = false;
     
		  // The two parts are joined with no separator, so CDir must end in one: "cfg/" and
		  // "app.xml" give "cfg/app.xml".
		  this.XmlFileName = CDir + CFile;

		  if (!Directory.Exists(CDir))
		  {
			  Directory.CreateDirectory(CDir);
		  }

		  if (!File.Exists(this.XmlFileName))
		  {
			  this.ConfigXML = new XmlDocument(); 
			  this.ConfigXML.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Config></Config>");
     	      this.ConfigXML.Save(this.XmlFileName);
		  }
		  else
		  {
			  // Load replaces whatever the shared document held before.
			  this.ConfigXML.Load(this.XmlFileName);
		  }

		  return res;
        }

		//--------------------------------------------------------------------
		public string GetConfigStringValue(string Parameter)
		{
		  string res;
          
          // The dash is returned when no Parameter has this Name or the match has no Value
          // attribute. This overload never writes to the file.
          res = "-";

          XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if(CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              res = CurrentElement.Attributes["Value"].Value;
            }
          }

		  return res;
        }

		//--------------------------------------------------------------------
		public string GetConfigStringValue(string Parameter, string DefaultValue)
		{
		  string res;
          
          // This stays null when the parameter exists but has no Value attribute. The default is
          // returned only when the parameter was missing and has just been added.
          res = null;
		
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if(CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              res = CurrentElement.Attributes["Value"].Value;
            }
          }
		  else
		  {
		    XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 	    Att1.Value = Parameter;
		    XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
		    Att2.Value = DefaultValue;
		    New.Attributes.Append(Att1);
		    New.Attributes.Append(Att2);

            CurrentElement = this.ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 

		    // Saving here means that reading a missing parameter leaves it in the file, so later
		    // runs find the default as a stored value.
		    this.ConfigXML.Save(this.XmlFileName);

		    res = DefaultValue;
          }

		  return res;
        }

		//--------------------------------------------------------------------
		public int GetConfigIntValue(string Parameter, int DefaultValue)
		{
		  int res;
          
          // The result stays 0 if the parameter exists without a Value attribute. A Value that
          // does not parse, such as "12a", yields DefaultValue, while "42" yields 42.
          res = 0;
		
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if(CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              if (!Int32.TryParse(CurrentElement.Attributes["Value"].Value, out res))
              {
                res = DefaultValue;
              }
            }
          }
		  else
		  {
		    XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 	    Att1.Value = Parameter;
		    XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
            // Stored as decimal text, the form that Int32.TryParse in the lookup branch reads
            // back.
            Att2.Value = System.Convert.ToString(DefaultValue);
		    New.Attributes.Append(Att1);
		    New.Attributes.Append(Att2);

            CurrentElement = this.ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 

		    this.ConfigXML.Save(this.XmlFileName);

		    res = DefaultValue;
          }

		  return res;
        }


		//--------------------------------------------------------------------
		public bool GetConfigBoolValue(string Parameter, bool DefaultValue)
		{
		  bool res;
          
          res = false;
		
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if(CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              string aux = CurrentElement.Attributes["Value"].Value;
              // Only the exact text "1" means true, so "0", "true" or an empty Value all read as
              // false.
              if(aux == "1")
              {
                res = true;
              }
              else
              {
                res = false;
              }
            }
          }
		  else
		  {
		    XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 	    Att1.Value = Parameter;
		    XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
            string aux;
            // Writes the same "1"/"0" form that the lookup branch above reads back.
            if(DefaultValue)
            {
               aux = "1";
            }
            else
            {
               aux = "0";
            }
		    Att2.Value = aux;
		    New.Attributes.Append(Att1);
		    New.Attributes.Append(Att2);

            CurrentElement = this.ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 

		    this.ConfigXML.Save(this.XmlFileName);

		    res = DefaultValue;
          }

		  return res;
        }


		//--------------------------------------------------------------------
		public void SetConfigStringParameter(string Parameter, string NewValue)
		{
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if (CurrentElement != null)
		  {
            // If the matching element has no Value attribute, nothing is changed here, yet the
            // file is still saved below.
            if (CurrentElement.Attributes["Value"] != null)
            {
              CurrentElement.Attributes["Value"].Value = NewValue;
            }
          }
		  else
		  {
    		XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 		Att1.Value = Parameter;
	 		XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
      		Att2.Value = NewValue;
    		New.Attributes.Append(Att1);
     		New.Attributes.Append(Att2);

            CurrentElement = ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 
          }

		  // Saves on both branches, so every set call rewrites the whole file.
		  this.ConfigXML.Save(this.XmlFileName);
        }


		//--------------------------------------------------------------------
		public void SetConfigIntParameter(string Parameter, int NewValue)
		{
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if (CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              // Same decimal text form that GetConfigIntValue parses.
              CurrentElement.Attributes["Value"].Value = System.Convert.ToString(NewValue);
            }
          }
		  else
		  {
    		XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 		Att1.Value = Parameter;
	 		XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
      		Att2.Value = System.Convert.ToString(NewValue);
    		New.Attributes.Append(Att1);
     		New.Attributes.Append(Att2);

            CurrentElement = ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 
          }

		  this.ConfigXML.Save(this.XmlFileName);
        }

		//--------------------------------------------------------------------
		public void SetConfigBoolParameter(string Parameter, bool NewValue)
		{
		  XmlNode CurrentElement = this.ConfigXML.SelectSingleNode("/Config/Parameter[@Name='" + Parameter + "']");

          if (CurrentElement != null)
		  {
            if (CurrentElement.Attributes["Value"] != null)
            {
              // Same "1"/"0" encoding that GetConfigBoolValue reads back, so a stored true is seen
              // as true only through this exact "1".
              CurrentElement.Attributes["Value"].Value = NewValue ? "1" : "0";
            }
          }
		  else
		  {
    		XmlElement New = this.ConfigXML.CreateElement("Parameter");
      		XmlAttribute Att1 = this.ConfigXML.CreateAttribute("Name");
	 		Att1.Value = Parameter;
	 		XmlAttribute Att2 = this.ConfigXML.CreateAttribute("Value");
            string aux;
            if(NewValue)
            {
               aux = "1";
            }
            else
            {
               aux = "0";
            }
      		Att2.Value = aux;
    		New.Attributes.Append(Att1);
     		New.Attributes.Append(Att2);

            CurrentElement = ConfigXML.SelectSingleNode("/Config");
            CurrentElement.AppendChild(New); 
          }

		  this.ConfigXML.Save(this.XmlFileName);
        }

		/// <summary>
		/// Starts as an empty document so Load can fill it without creating a new one, and every
		/// getter and setter queries this same instance.
		/// </summary>
		public XmlDocument ConfigXML = new XmlDocument();
		/// <summary>
		/// Set by OpenXML; ReReadXML and every call that saves depend on it.
		/// </summary>
		public string XmlFileName;

    }

}
