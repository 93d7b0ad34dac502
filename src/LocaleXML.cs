/*
 * Parses a localization XML asset into a static id-to-entry table on Awake and serves strings from
 * it by id and language index. The entries live in a static dictionary, so they outlast the
 * loading object, and later loads overwrite matching ids.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class LocaleParams
{
    public int Id { get; set; }
    public string korea { get; set; }
    public string english { get; set; }
    public string japan { get; set; }
}

public class LocaleXML : MonoBehaviour
{
    private static Dictionary<int, LocaleParams> XMLData = new Dictionary<int, LocaleParams>();
    public TextAsset textXMLData;

    private void Awake()
    {
        this.LoadXML();
    }

    public void LoadXML()
    {
        XmlDocument xml = new XmlDocument(); //XmlDocument 클래스 생성
        xml.LoadXml(textXMLData.text);

        XmlNodeList xmlNodeList = xml.GetElementsByTagName("Locale"); // 원하는 값을 가지는 노드 선언

        foreach (XmlNode node in xmlNodeList)
        {
            //각 object의 세팅
            LocaleParams inputValue = new LocaleParams();
            foreach (XmlNode node_level in node.ChildNodes)
            {
                //각 object의 자식 정리
                switch (node_level.Name)
                {
                    case "ID":
                        // Convert.ToInt32 throws on non-numeric text; a Locale element without an
                        // ID child keeps Id 0.
                        inputValue.Id = Convert.ToInt32(node_level.InnerText);
                        break;
                    case "Korea":
                        inputValue.korea = node_level.InnerText;
                        break;
                    case "English":
                        inputValue.english = node_level.InnerText;
                        break;
                    case "Japan":
                        inputValue.japan = node_level.InnerText;
                        break;
                    default:
                        break;
                }
            }

            // Assigning through the indexer replaces an earlier entry with the same id instead of
            // throwing as Add would.
            XMLData[inputValue.Id] = inputValue;
        }
    }

    public static string GetLocaleParams(int reqId, int num)
    {
        // An id that was never loaded throws KeyNotFoundException.
        LocaleParams curSetting = XMLData[reqId];

        // Language index 1, 2 or 3 selects Korean, English or Japanese; any other value returns
        // Error.
        switch(num)
        {
            case 1:
                return curSetting.korea;
            case 2:
                return curSetting.english;
            case 3:
                return curSetting.japan;
            default:
                return "Error";
        }
    }
}
