/*
 * Turns a report's namespace declaration into a NameSpacesPF that holds the URIs of the matching
 * constant class, and renames element prefixes in a finished XmlDocument. The chain starts with
 * CreateForFufRootDataType, which reads the root type's xmlns declaration.
 * CreateForReportDefaultNS then splits that URI into report type and version,
 * CreateForReportVersion picks a constant class, and CreateForConstNSType copies its string fields
 * by reflection. ReplaceNamespacesPrefixes stands apart from that chain: it renames element
 * prefixes, then rewrites the root's xmlns declarations to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_СЗВ_М : NS_СЗВ_М_2017_01_01 {}
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_СЗВ_СТАЖ : NS_СЗВ_СТАЖ_2018_03_22 { }
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_СЗВ_КОРР : NS_СЗВ_КОРР_2018_03_22 { }
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_ОДВ_1 : NS_ОДВ_1_2017_12_25 { }
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_ЗППВ : NS_ЗППВ_2018_10_19 { }
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_АДВ_1 : NS_АДВ_1_2019_04_19 { }
    ///<summary>пространства имён (последние версии)</summary>
    public class CurrentNS_АДВ_2 : NS_АДВ_2_2019_04_19 { }

    #region Read NS

    /// <summary>
    /// A settable copy of one constant class's values, with one property per constant field name;
    /// CreateForReportVersion uses the setter to blank RepType for unknown report types.
    /// </summary>
    public class NameSpacesPF
    {
        public string RepType { get; set; }
        public string Version { get; set; }
        public string DefaultNS { get; set; }
        public string УТ { get; set; }
        public string АФ { get; set; }
        public string АФ2 { get; set; }
        public string ВС { get; set; }
        public string РВ { get; set; }
        public string ИС { get; set; }
    }

    public static class NameSpacesPFHelper
    {
        ///<summary>Возвращает значения констант по пространству имён корневого типа отчёта</summary>
        public static NameSpacesPF CreateForFufRootDataType(Type fufRootType)
        {
            // Only a declaration whose NsName is exactly xmlns is taken; if the root type carries
            // none, ns is null and the next line throws.
            var ns = fufRootType.GetCustomAttributes(typeof(XmlNamespaceDeclarationAttribute), true)
                .Cast<XmlNamespaceDeclarationAttribute>()
                .Where(ai => ai.NsName == @"xmlns")
                .FirstOrDefault();
            return CreateForReportDefaultNS(ns.NsValue);
        }

        ///<summary>Возвращает значения констант по пространству имён отчёта</summary>
        public static NameSpacesPF CreateForReportDefaultNS(string defaultNS)
        {
            var segments = defaultNS.Split('/');
            // For the DefaultNS of NS_СЗВ_СТАЖ_2018_03_22 the segments end in СЗВ-СТАЖ and that
            // class's Version, so the lookup returns the same class. A string with no '/' gives a
            // single segment, an empty report type and the whole string as the version, and an
            // empty type falls to the default case below.
            string repType = segments.Length > 1 ? segments[segments.Length-2] : "";
            string version = segments[segments.Length - 1];
            return CreateForReportVersion(repType, version);
        }

        ///<summary>Возвращает значения констант для типа и версии отчёта</summary>
        public static NameSpacesPF CreateForReportVersion(string reportType, string version)
        {
            NameSpacesPF result = null;
            // Each known report type first matches its exact version; any other version falls to a
            // fixed class of that type, so this switch never leaves result null.
            switch (reportType)
            {
                case NS_СЗВ_СТАЖ_2018_03_22.RepType:
                    switch (version)
                    {
                        case NS_СЗВ_СТАЖ_2018_03_22.Version: result = CreateForConstNSType(typeof(NS_СЗВ_СТАЖ_2018_03_22)); break;
                        case "2018-01-29": result = CreateForConstNSType(typeof(NS_СЗВ_СТАЖ_2018_01_29)); break;
                        case "2017-01-01": result = CreateForConstNSType(typeof(NS_СЗВ_СТАЖ_2017_01_01)); break;
                        // An unlisted СЗВ-СТАЖ version, including one newer than all those listed,
                        // gets the same class as the case just above.
                        default: result = CreateForConstNSType(typeof(NS_СЗВ_СТАЖ_2017_01_01)); break;
                    }
                    break;
                case NS_СЗВ_КОРР_2018_03_22.RepType:
                    switch (version)
                    {
                        case NS_СЗВ_КОРР_2018_03_22.Version: result = CreateForConstNSType(typeof(NS_СЗВ_КОРР_2018_03_22)); break;
                        case "2017-05-01": result = CreateForConstNSType(typeof(NS_СЗВ_КОРР_2017_05_01)); break;
                        case "2017-01-01": result = CreateForConstNSType(typeof(NS_СЗВ_КОРР_2017_01_01)); break;
                        default: result = CreateForConstNSType(typeof(NS_СЗВ_КОРР_2017_01_01)); break;
                    }
                    break;
                case "ОДВ-1":
                    switch (version)
                    {
                        case "2017-12-25": result = CreateForConstNSType(typeof(NS_ОДВ_1_2017_12_25)); break;
                        case "2017-01-01": result = CreateForConstNSType(typeof(NS_ОДВ_1_2017_01_01)); break;
                        default: result = CreateForConstNSType(typeof(NS_ОДВ_1_2017_01_01)); break;
                    }
                    break;
                case "СЗВ-М":
                    switch (version)
                    {
                        case "2017-01-01": result = CreateForConstNSType(typeof(NS_СЗВ_М_2017_01_01)); break;
                        default: result = CreateForConstNSType(typeof(NS_СЗВ_М_2017_01_01)); break;
                    }
                    break;
                case NS_ЗППВ_2018_10_19.RepType:
                    switch (version)
                    {
                        case NS_ЗППВ_2018_10_19.Version: result = CreateForConstNSType(typeof(NS_ЗППВ_2018_10_19)); break;
                        default: result = CreateForConstNSType(typeof(NS_ЗППВ_2018_10_19)); break;
                    }
                    break;
                case NS_АДВ_1_2019_04_19.RepType:
                    switch (version)
                    {
                        case NS_АДВ_1_2019_04_19.Version: result = CreateForConstNSType(typeof(NS_АДВ_1_2019_04_19)); break;
                        default: result = CreateForConstNSType(typeof(NS_АДВ_1_2019_04_19)); break;
                    }
                    break;
                case NS_АДВ_2_2019_04_19.RepType:
                    switch (version)
                    {
                        case NS_АДВ_2_2019_04_19.Version: result = CreateForConstNSType(typeof(NS_АДВ_2_2019_04_19)); break;
                        default: result = CreateForConstNSType(typeof(NS_АДВ_2_2019_04_19)); break;
                    }
                    break;
                // A report type that matches no case still returns a filled object with the СЗВ-М
                // URIs, but with RepType emptied while the other values stay those of СЗВ-М.
                default:
                    result = CreateForConstNSType(typeof(NS_СЗВ_М_2017_01_01));
                    result.RepType = "";
                    break;
            }
            return result;
        }

        ///<summary>Создаёт NameSpacesPF, используя значения полей класса констант NS 'constNsType'. Поля должны называться как свойства класса NameSpacesPF</summary>
        private static NameSpacesPF CreateForConstNSType(Type constNsType)
        {
            // Each property is filled from the constant of the same name, so a constant class that
            // lacks any of the nine fields throws here instead of giving a partial object.
            return new NameSpacesPF
            {
                RepType = GetConstFieldValue(constNsType, "RepType"),
                Version = GetConstFieldValue(constNsType, "Version"),
                DefaultNS = GetConstFieldValue(constNsType, "DefaultNS"),
                УТ = GetConstFieldValue(constNsType, "УТ"),
                АФ = GetConstFieldValue(constNsType, "АФ"),
                АФ2 = GetConstFieldValue(constNsType, "АФ2"),
                ВС = GetConstFieldValue(constNsType, "ВС"),
                РВ = GetConstFieldValue(constNsType, "РВ"),
                ИС = GetConstFieldValue(constNsType, "ИС")
            };
        }

        ///<summary>Возвращает значение поля constNsType.fieldName</summary>
        private static string GetConstFieldValue(Type constNsType, string fieldName)
        {
            var field = constNsType.GetField(fieldName);
            // A missing field, or one of another type such as an int Version, raises
            // InvalidDataException naming the type and the field.
            if (field == null || field.FieldType != typeof(string))
                throw new System.IO.InvalidDataException("Тип " + constNsType.Name + " не содержит поле " + fieldName + " типа String");
            // Const fields are static, so GetValue(null) reads them without an instance.
            return (string)field.GetValue(null);
        }
        #endregion

        /// <summary>
        /// Walks node and every descendant depth-first in ChildNodes order; attributes are not in
        /// ChildNodes, so they keep their prefixes. When allNewPrefix is given, it collects each
        /// distinct new prefix applied, but ReplaceNamespacesPrefixes does not pass it.
        /// </summary>
        private static void ReplacePrefixesRecursively(XmlNode node, IDictionary<string, string> nsMap, List<string> allNewPrefix = null)
        {
            string pref;
            // Lookup uses the node's current prefix; nodes whose prefix is not a key, including
            // unprefixed nodes unless the map has an empty key, are left unchanged.
            if (nsMap.TryGetValue(node.Prefix, out pref))
            {
                // Setting Prefix on an element changes only its qualified name and keeps its
                // namespace URI, so the new prefix needs a matching xmlns declaration, which
                // ReplaceNamespacesPrefixes adds on the root.
                node.Prefix = pref;
                if (allNewPrefix != null && !allNewPrefix.Contains(pref))
                    allNewPrefix.Add(pref);
            }
            foreach (XmlNode child in node.ChildNodes)
                ReplacePrefixesRecursively(child, nsMap, allNewPrefix);
        }

        /// <summary>
        /// Изменяет префиксы в ноуде на полученные из словаря. Изменяет xmlns в DocumentElement документа
        /// </summary>
        public static void ReplaceNamespacesPrefixes(this XmlDocument doc, IDictionary<string, string> prefixesMap)
        {
            // обрабатывает только элементы, атрибуты без преобразования префиксов остаются
            ReplacePrefixesRecursively(doc.DocumentElement, prefixesMap);
            // надо заменить пространства имен в DocumentElement, иначе в отчете будут лишние xmlns:
            // если указанные префиксы встречаются в документе, но не в DocumentElement.attributes, - странно, но игнорируем
            var xmlnsAttrs = new Dictionary<string, string>();
            // сносим все префиксы, который надо поменять, создаем новые
            // создавать новые не всегда нужно, одинаковые префиксы будут потеряны, но значения-то схожие...
            foreach (var item in prefixesMap)
            {
                if (doc.DocumentElement == null) continue;
                // Example: with the map {ns1 → УТ} and the root declaring xmlns:ns1 as the УТ URI,
                // elements named ns1:Имя are already УТ:Имя after the walk. This loop then removes
                // xmlns:ns1 and adds xmlns:УТ with the same URI.
                var ns = doc.DocumentElement.GetAttribute("xmlns:" + item.Key);
                // GetAttribute returns an empty string when the declaration is absent, so map
                // entries not declared on the root are skipped, even though their elements were
                // still renamed.
                if (string.IsNullOrEmpty(ns)) continue;
                doc.DocumentElement.RemoveAttribute("xmlns:" + item.Key);
                // если новое значение уникально - создаем атрибут для него
                if (!xmlnsAttrs.ContainsKey(item.Value))
                {
                    // xmlnsAttrs records the new prefixes declared in this loop. When two old
                    // prefixes map to one new prefix, only the first one's URI is declared, and
                    // the second old declaration is just removed.
                    doc.DocumentElement.SetAttribute("xmlns:" + item.Value, ns);
                    xmlnsAttrs.Add(item.Value, ns);
                }
            }
        }
    }
}
