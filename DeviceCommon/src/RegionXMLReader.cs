/*
 * Loads the nation, state and city tree for the current language from an XML file beside the
 * executable into CsConst.myCountryRegionInfo. It skips the work once that list has entries. The
 * nested classes mirror the three element levels, and each holds its Code and Name attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;
using CommonUserControl;

namespace DeviceCommon
{
    [Serializable]
    public class RegionXMLReader
    {
        [Serializable]
        public class CountryRegionInfo
        {
            public string Code { get; set; }
            public string Name { get; set; }

            public List<StateInfo> State = new List<StateInfo>();
        }


        [Serializable]
        public class StateInfo
        {
            public string Code { get; set; }
            public string Name { get; set; }

            public List<CityInfo> City = new List<CityInfo>();
        }

        [Serializable]
        public class CityInfo
        {
            public string Code { get; set; }
            public string Name { get; set; }
        }


        /// <summary>
        /// 读取指定的XML文件
        /// </summary>
        public static void ReadXMLFile()
        {
            //已经读取xml信息直接返回
            if (CsConst.myCountryRegionInfo.Count > 0)
            {
                return;
            }

            // LanguageID 1 picks Chn.xml, and every other value uses Eng.xml. A missing file
            // leaves the list unchanged and returns without error.
            string XmlPath = System.Windows.Forms.Application.StartupPath + "\\Region\\Eng.xml";
            if(ControlCommonCscont.LanguageID == 1)
                XmlPath = System.Windows.Forms.Application.StartupPath + "\\Region\\Chn.xml";

            XmlReader reader = null;
            try
            {
                System.IO.FileInfo finfo = new System.IO.FileInfo(XmlPath);
                if (finfo.Exists)
                {
                    // With XmlResolver set to null, external entities and DTDs are not fetched
                    // while parsing.
                    reader = new XmlTextReader(XmlPath) { XmlResolver = null };
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(reader);
                    if (reader != null)
                    {
                        #region 读取国家区域
                        XmlNode root = xmldoc.DocumentElement;//获取根节点
                        XmlNodeList nodelist = root.SelectNodes("CountryRegion");
                        // Reads each CountryRegion element directly under the root. Every child
                        // node below it is cast to XmlElement, so a comment or text node throws
                        // and the catch logs it. Countries already added stay in the list, and
                        // because the list is then non-empty, later calls do not retry.
                        foreach (XmlNode node in nodelist)
                        {
                            CountryRegionInfo info = new CountryRegionInfo();
                            info.Code = ((System.Xml.XmlElement)node).GetAttribute("Code");
                            info.Name = ((System.Xml.XmlElement)node).GetAttribute("Name");
                            info.State = new List<StateInfo>();

                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                StateInfo child = new StateInfo();
                                String strState = ((System.Xml.XmlElement)childNode).GetAttribute("Code");
                                child.Code = strState;

                                // For the country whose Code is "1", a state code becomes the
                                // result of CommonFunction.AddLeftZero(strState, 2) followed by
                                // ten zeros. Other countries keep the raw attribute.
                                if (info.Code == "1")
                                {
                                    child.Code = CommonFunction.AddLeftZero(strState, 2) + "0000000000";
                                }
                                child.Name = ((System.Xml.XmlElement)childNode).GetAttribute("Name");

                                foreach (XmlNode childNode2 in childNode.ChildNodes)
                                {
                                    CityInfo childOne = new CityInfo();
                                    childOne.Code = ((System.Xml.XmlElement)childNode2).GetAttribute("Code");
                                    // City codes of that country join the state part, the city
                                    // part from AddLeftZero and eight zeros. If AddLeftZero
                                    // returns "07" for the state and "12" for the city, the codes
                                    // are "070000000000" and "071200000000", twelve characters
                                    // each.
                                    if (info.Code == "1")
                                    {
                                        childOne.Code =
                                            CommonFunction.AddLeftZero(strState, 2) +
                                            CommonFunction.AddLeftZero(childOne.Code, 2) +
                                                "00000000";
                                    }
                                    childOne.Name = ((System.Xml.XmlElement)childNode2).GetAttribute("Name");

                                    child.City.Add(childOne);
                                }
                                info.State.Add(child);
                            }
                            CsConst.myCountryRegionInfo.Add(info);
                        }
                        #endregion
                        reader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load or parse failure is only written to the debug output; the caller is not
                // told.
                Debug.WriteLine(ex);
            }
        }
    }
}
