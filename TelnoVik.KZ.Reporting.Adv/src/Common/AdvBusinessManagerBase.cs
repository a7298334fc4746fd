/*
 * Base for a report that turns each person into one XML file and one worksheet; subclasses supply
 * the XML object, its namespace prefixes, the report type code, the workbook template and how a
 * sheet is filled. The title fields come from the main enterprise's variables when report data is
 * generated. GenerateFuf serializes the subclass object for each person, rewrites its namespace
 * prefixes through an XmlDocument and writes one GUID-named file. PrintReport copies the template
 * sheet once per person, opening new workbooks past a sheet limit. Helpers map citizenship codes,
 * free-text addresses and document strings to the XML types, sharing one stateful address parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using TelnoVik.KZ.Reporting.PF.Common;
using ReportSerializer.ReportWriting;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Adv.Common
{
    /// <summary>
    /// The key type is fixed to int and the summary type to EmptyPersonsSummary. TAdvFuf is
    /// whatever object the report serializer writes for one person.
    /// </summary>
    public abstract class AdvBusinessManagerBase<TAdvPersonData, TAdvFuf> : BusinessManagerBase<int, TAdvPersonData, EmptyPersonsSummary, AdvReportData>
        where TAdvPersonData : class, IPersonData, ICloneableTyped<TAdvPersonData>, new()
        where TAdvFuf : class
    {
        /// <summary>
        /// Holds the text of the last Initial call, so GetAddressInfoFromString and SplitAddress
        /// must each finish reading before another address is loaded.
        /// </summary>
        private readonly IAdres _addressParser;

        /// <summary>
        /// Namespace prefix map handed to ReplaceNamespacesPrefixes after each person's XML is
        /// serialized.
        /// </summary>
        protected abstract IDictionary<string, string> FufPrefixes { get; }
        /// <summary>
        /// Inserted as the second part of each generated file name.
        /// </summary>
        protected abstract string RepType { get; }
        protected abstract string WorkbookTemplatePath { get; }
        protected abstract string WorkbookCaption { get; }
        protected abstract string GetWorksheetName(TAdvPersonData personData);
        protected abstract TAdvFuf GenerateAdvFuf(TAdvPersonData person, string guid);
        protected abstract void PrintPersonData(IWorksheet sheet, TAdvPersonData person);

        /// <summary>
        /// Citizenship names keyed by numeric code; GetPersonCitizenshipInfo uses it to name the
        /// state for codes outside its fixed cases.
        /// </summary>
        protected Dictionary<int, string> _citizenShipRef { get; private set; }
        /// <summary>
        /// Maps a parsed document type to the value written as the document type; unmapped types
        /// become "ПРОЧЕЕ".
        /// </summary>
        protected Dictionary<int, string> _typeDocsPFRef { get; private set; }

        protected AdvBusinessManagerBase(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
            // Reference keys are converted with ToInt so lookups can use the integer citizenship
            // code kept on the person.
            _citizenShipRef = managersCommon.References.GetKchReference(KchNum._701OKSM).ToDictionary(pair => pair.Key.ToInt(), pair => pair.Value);
            _typeDocsPFRef = managersCommon.References.TypeDocsPF.ToDictionary(pair => pair.Key, pair => pair.Value);
            _addressParser = managersCommon.ScriptService.CreateScriptObject<IAdres>();
            // The parser is switched to the cp866 code page once here and reused for every
            // address.
            _addressParser.CodePage = TCodePage.cp866;
        }

        public override AdvReportData GenerateReportData()
        {
            var result = new AdvReportData();
            UpdateReportDataFromRef(result);
            result.Title.Date = ManagersCommon.Options.CurrentDate;
            // Returns a serialized copy, not the instance just filled.
            return result.Clone();
        }

        public override void UpdateReportDataFromRef(AdvReportData data)
        {
            // The enterprise is looked up by the report's MainId; Date is left alone here and set
            // by GenerateReportData.
            var enterprise = ManagersCommon.EnterpriseList[ReportCommon.MainId.ToInt()];

            var titleData = data.Title;
            titleData.INN = enterprise.Var("ИНН");
            titleData.KPP = enterprise.Var("КОДПОСУЧ");
            titleData.Organization = enterprise.Var("ИМЯП");
            titleData.PfrRegNum = enterprise.Var("ПЕНСНОМ");
        }

        /// <summary>
        /// Writes one file per person and returns the names in enumeration order; with no persons
        /// the array is empty.
        /// </summary>
        public override string[] GenerateFuf(string path, string strNumPack)
        {
            var files = new List<string>();

            foreach (var person in PersonsAccessor.EnumeratePersons())
            {
                var guid = Guid.NewGuid().ToString();
                var fileName = GenerateFileName(guid);
                // With no target directory the file goes into the current directory with ".tmp"
                // appended, and the full path is returned instead of the bare name.
                var filePath = path != null ? Path.Combine(path, fileName) : Path.Combine(Directory.GetCurrentDirectory(), fileName + ".tmp");

                var fuf = GenerateAdvFuf(person, guid);

                var writer = KZReportSerializer.ReportWriter();
                using (var stream = new MemoryStream())
                {
                    // The XmlWriter is disposed before the stream is read back, which flushes all
                    // output into the memory stream.
                    using (var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings
                        {
                            Indent = true,
                            Encoding = new UTF8Encoding(false)
                        }))
                    {
                        writer.Write(fuf, xmlWriter);
                    }
                    var xmlDocument = new XmlDocument();
                    // Rewinds because writing left the position at the end; Load would otherwise
                    // read nothing.
                    stream.Position = 0;
                    xmlDocument.Load(stream);

                    xmlDocument.ReplaceNamespacesPrefixes(FufPrefixes);

                    // Truncates and rewinds, so the rewritten document replaces the first
                    // serialization instead of being appended after it.
                    stream.SetLength(0);
                    xmlDocument.Save(stream);

                    // FileMode.Create overwrites an existing file of the same name.
                    using (var fileStream = new FileStream(filePath, FileMode.Create))
                        stream.WriteTo(fileStream);
                }

                files.Add(path != null ? fileName : filePath);
            }
            return files.ToArray();
        }

        /// <summary>
        /// Reads ReportData.Title, so report data must be set before GenerateFuf runs. Example:
        /// PfrRegNum "087-012-345678" gives its first seven characters "087-012", then "087012"
        /// without dashes.
        /// </summary>
        private string GenerateFileName(string guid)
        {
            return string.Format("ПФР_{0}_{1}_{2}_{3}.xml",
                                 ReportData.Title.PfrRegNum.SafeSubstring(0, 7).Replace("-", ""),
                                 RepType,
                                 ManagersCommon.Options.CurrentDate.ToInt(),
                                 guid);
        }

        /// <summary>
        /// Codes 0 and 643 give type "1" and 999 gives "3", all without a state element. Any other
        /// code gives "2" and gets a state with name and code only if the reference has the code.
        /// </summary>
        protected ТипГражданство GetPersonCitizenshipInfo(int citizenshipCode)
        {
            var result = new ТипГражданство();
            string type;
            if (citizenshipCode == 0 || citizenshipCode == 643)
                type = "1";
            else if (citizenshipCode == 999)
                type = "3";
            else
            {
                type = "2";
                if (_citizenShipRef.ContainsKey(citizenshipCode))
                    result.Государство = new ТипГосударство {Наименование = _citizenShipRef[citizenshipCode], КодСтраны = citizenshipCode.ToString()};
            }
            result.Тип = type;
            return result;
        }

        /// <summary>
        /// A blank or whitespace address yields an empty ТипАдрес; otherwise each part is set only
        /// when the parser returns a non-blank value.
        /// </summary>
        protected ТипАдрес GetAddressInfoFromString(string address)
        {
            var result = new ТипАдрес();
            if (!string.IsNullOrWhiteSpace(address))
            {
                _addressParser.Initial(address, 5000);
                // The house GUID is preferred; the address-object GUID is the fallback. Braces are
                // stripped from both.
                var houseGuid = _addressParser.GetHouseGUID().Trim(new[] {'{', '}'});
                if (!string.IsNullOrWhiteSpace(houseGuid))
                    result.Guid = houseGuid;
                else
                {
                    var aoGuid = _addressParser.GetAOGUID().Trim(new[] {'{', '}'});
                    if (!string.IsNullOrWhiteSpace(aoGuid))
                        result.Guid = aoGuid;
                }
                var postcode = _addressParser.GetIndex();
                // A postcode of 0 is treated as absent and left unset.
                if (postcode != 0)
                    result.Индекс = postcode.ToString();

                var regionValue = _addressParser.GetAdres("РЕГИОН", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(regionValue))
                {
                    result.Регион = new ТипАдресныйЭлемент
                        {
                            Название = regionValue,
                            Сокращение = _addressParser.GetAdres("РЕГИОН", "ТИП")
                        };
                }
                var areaValue = _addressParser.GetAdres("РАЙОН", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(areaValue))
                {
                    result.Район = new ТипАдресныйЭлемент
                        {
                            Название = areaValue,
                            Сокращение = _addressParser.GetAdres("РАЙОН", "ТИП")
                        };
                }
                var cityValue = _addressParser.GetAdres("ГОРОД", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(cityValue))
                {
                    result.Город = new ТипАдресныйЭлемент
                        {
                            Название = cityValue,
                            Сокращение = _addressParser.GetAdres("ГОРОД", "ТИП")
                        };
                }
                var nasPunktValue = _addressParser.GetAdres("НПУНКТ", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(nasPunktValue))
                {
                    result.НаселенныйПункт = new ТипАдресныйЭлемент
                        {
                            Название = nasPunktValue,
                            Сокращение = _addressParser.GetAdres("НПУНКТ", "ТИП")
                        };
                }
                var streetValue = _addressParser.GetAdres("УЛИЦА", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(streetValue))
                {
                    result.Улица = new ТипАдресныйЭлемент
                        {
                            Название = streetValue,
                            Сокращение = _addressParser.GetAdres("УЛИЦА", "ТИП")
                        };
                }
                var houseValue = _addressParser.GetAdres("ДОМ", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(houseValue))
                    result.Дом = houseValue;

                var korpusValue = _addressParser.GetAdres("КОРПУС", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(korpusValue))
                    result.Корпус = korpusValue;

                var flatValue = _addressParser.GetAdres("КВ-РА", "ЗНАЧ");
                if (!string.IsNullOrWhiteSpace(flatValue))
                    result.Квартира = flatValue;
            }
            return result;
        }

        /// <summary>
        /// Parsing is done by Passport through its StringValue; the fields below are copied from
        /// it.
        /// </summary>
        protected ТипУдостоверяющийДокумент GetDocumentInfoFromString(string documentString)
        {
            var document = new Passport(ManagersCommon.References) {StringValue = documentString};
            var result = new ТипУдостоверяющийДокумент
                {
                    Тип = _typeDocsPFRef.ContainsKey(document.TypeDoc) ? _typeDocsPFRef[document.TypeDoc] : "ПРОЧЕЕ",
                    Номер = document.Num,
                    ДатаВыдачи = new ТипDate(document.Date),
                    КемВыдан = document.Kem,
                    КодПодразделения = document.KodPodr
                };
            if (!string.IsNullOrWhiteSpace(document.Ser))
                result.Серия = new Regex(@"\s+").Replace(document.Ser.TrimEnd(), "");
            // The expiry date is written only when the parsed end date is valid.
            if (document.DateEnd.IsValid())
                result.СрокДействия = new ТипDate(document.DateEnd);
            return result;
        }

        /// <summary>
        /// Returning early when Increment reports true skips the final pass, so no workbook gets
        /// its template removed or is made visible.
        /// </summary>
        public override void PrintReport(Object partData, IEnumerable<TAdvPersonData> persons, int personsCount)
        {
            var officeService = ManagersCommon.OfficeService;

            using (var books = new DisposableList<IWorkbook>())
            {
                var maxSheetCount = ManagersCommon.Options.Get("MaxSheets", "печать").ToInt();
                // A missing or non-positive "MaxSheets" option falls back to 600 sheets for Excel
                // and 200 otherwise.
                if (maxSheetCount < 1)
                    maxSheetCount = officeService.SelectedOffice == OfficeKind.Excel ? 600 : 200;

                using (var progress = new Progress((uint)personsCount + 1, "Печать отчета", ProgressFlags.HideNumbers))
                {
                    var book = CreateNewBook(officeService, books);
                    foreach (var person in persons)
                    {
                        // The count includes the template sheet, which is still present at this
                        // point.
                        if (book.WorksheetsCount > maxSheetCount)
                            book = CreateNewBook(officeService, books);
                        if (progress.Increment())
                            return;
                        // Sheet 1 of each workbook is the template; each person gets a copy
                        // appended at the end under the subclass-chosen name.
                        var sheet = book.GetWorksheet(1).CopyTo(GetWorksheetName(person), book.WorksheetsCount + 1);
                        PrintPersonData(sheet, person);
                    }
                    foreach (var bookTmp in books)
                    {
                        book = bookTmp;
                        // Drops the template sheet from each workbook once all persons are
                        // printed.
                        book.DeleteWorksheet(1);
                        book.Visible = true;
                        if (book.WorksheetsCount > 0)
                            book.GetWorksheet(1).Activate();
                        // Books are detached after being shown.
                        book.Detach();
                    }
                }
            }

        }

        protected IWorkbook CreateNewBook(IOfficeService officeService, DisposableList<IWorkbook> books)
        {
            // The template path goes through the options' UpdatePath before being made absolute.
            var templatePath = Path.GetFullPath(ManagersCommon.Options.UpdatePath(WorkbookTemplatePath));
            var book = officeService.OpenWorkbook(templatePath);
            books.Add(book);
            book.Caption = WorkbookCaption;
            return book;
        }

        /// <summary>
        /// Slot 0 holds the postcode as text, "0" when none was found. Following slots take the
        /// pieces of the upper-cased address from the splitter; null pieces become empty strings,
        /// and unfilled slots stay null.
        /// </summary>
        protected string[] SplitAddress(string address)
        {
            var addressLines = new string[4];
            // Loads the parser, replacing any address left by an earlier call.
            _addressParser.Initial(address, 5000);
            addressLines[0] = string.Format("{0}", _addressParser.GetIndex());
            var adrSep = ManagersCommon.ScriptService.CreateScriptObject<IParamFuncRW>();
            adrSep.IInitialW(_addressParser.GetAdres("АДР_ИН", "ГНИ").ToUpper(), 41, 3, ",");
            for (uint i = 0; i < adrSep.Count(); i++)
                addressLines[i + 1] = adrSep.Get(i) ?? "";
            return addressLines;
        }

        /// <summary>
        /// Splits the upper-cased issuing authority into at most the two returned slots; null
        /// pieces become empty, unfilled slots stay null.
        /// </summary>
        protected string[] SplitDocumentIssuedBy(Passport document)
        {
            var issuedByLines = new string[2];
            var adrSep = ManagersCommon.ScriptService.CreateScriptObject<IParamFuncRW>();
            adrSep.IInitialW(document.Kem.ToUpper(), 41, 2, ",");
            for (uint i = 0; i < adrSep.Count(); i++)
                issuedByLines[i] = adrSep.Get(i) ?? "";
            return issuedByLines;
        }
    }
}
