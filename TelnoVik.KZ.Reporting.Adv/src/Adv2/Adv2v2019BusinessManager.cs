/*
 * Implements the ADV-2 (change of personal data) report on top of AdvBusinessManagerBase.
 * CreatePersonData seeds a record from the card values of the current global personal account.
 * GenerateAdvFuf turns a record into the XML document object, and PrintPersonData fills a
 * worksheet created from the ADV2 template. Both outputs read the Is…Changed flags to decide which
 * fields appear. The Is…Canceled flags replace a value with a cancel marker, which is "1" in a
 * separate XML element and CanceledText on the sheet. Lookups such as _citizenShipRef and helpers
 * such as SplitAddress and GetAddressInfoFromString come from the base class.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.Common;
using ReportSerializer.Attributes;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.Adv.Common;
using TelnoVik.KZ.Reporting.PF;
using TelnoVik.KZ.Reporting.PF.Common;
using usefulLib;
using RepClasses = TelnoVik.KZ.Core.Reporting;
using PFCommon = TelnoVik.KZ.Reporting.PF.Common;

namespace TelnoVik.KZ.Reporting.Adv.Adv2
{
    public class Adv2v2019BusinessManager : AdvBusinessManagerBase<Adv2v2019PersonData, Adv2v2019Fuf>
    {
        /// <summary>
        /// Printed into a sheet cell in place of a value when that field's cancel flag is set; the
        /// XML output uses "1" flag elements instead.
        /// </summary>
        private const string CanceledText = "ОТМЕНЕНО";
        /// <summary>
        /// Prefix map used when writing the XML; it should match the namespaces declared on
        /// Adv2v2019Fuf.
        /// </summary>
        protected override IDictionary<string, string> FufPrefixes
        {
            get { return NS_АДВ_2_2019_04_19.Prefixes; }
        }

        protected override string RepType
        {
            get { return "АДВ-2"; }
        }

        protected override string WorkbookTemplatePath
        {
            get { return @"T_PFOND\ADV2_2019.xlt"; }
        }

        protected override string WorkbookCaption
        {
            get { return "Изменение анкетных данных (АДВ-2)"; }
        }

        /// <summary>
        /// Sheet name is the personnel number and the surname joined by an underscore, e.g. Tn 15
        /// and surname "Иванов" give "15_Иванов"; a null FIO throws here.
        /// </summary>
        protected override string GetWorksheetName(Adv2v2019PersonData personData)
        {
            return string.Format("{0}_{1}", personData.Tn, personData.FIO.Surname);
        }

        /// <summary>
        /// Only records with a positive personnel number are accepted, so 0 or a negative value is
        /// rejected.
        /// </summary>
        public override bool ShouldAcceptPersonData(Adv2v2019PersonData data)
        {
            return data.Tn > 0;
        }

        public Adv2v2019BusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
        }

        /// <summary>
        /// Builds a record for the current global personal account; the Is…Changed and Is…Canceled
        /// flags are left at false, so nothing is reported as changed until they are set.
        /// </summary>
        public override Adv2v2019PersonData CreatePersonData()
        {
            var data = new Adv2v2019PersonData();

            var ls = ManagersCommon.LSList.GetGlobalLSData();
            data.Tn = ls.Tn;
            data.LsId = ls.Id;

            var kch = ls.Kch();
            data.FIO = new FIO
                           {
                               Surname = kch.GetValue(KchNum.Фамилия).Value,
                               Name = kch.GetValue(KchNum.Имя).Value,
                               Patronymic = kch.GetValue(KchNum.Отчество).Value,
                           };
            // ChangedFIO starts as a second object with the same values as FIO, so editing it does
            // not alter the current name used to identify the person.
            data.ChangedFIO = new FIO
                               {
                                   Surname = kch.GetValue(KchNum.Фамилия).Value,
                                   Name = kch.GetValue(KchNum.Имя).Value,
                                   Patronymic = kch.GetValue(KchNum.Отчество).Value,
                               };
            data.SNILS = kch.GetValue(KchNum.СтраховойНомерПФР).Value;
            // Calls ToUpper on the card value directly, so this line assumes the gender value is
            // not null.
            data.Gender = kch.GetValue(KchNum.Пол).Value.ToUpper();
            data.BirthDay = DateTimeHelpers.ToKDate(kch.GetValue(KchNum.ДатаРождения).Value);
            data.BirthCountry = kch.GetValue(KchNum.ГородРождения_Страна).Value;
            data.BirthRegion = kch.GetValue(KchNum.ГородРождения_Регион).Value;
            data.BirthDistrict = kch.GetValue(KchNum.ГородРождения_Район).Value;
            data.BirthCity = kch.GetValue(KchNum.ГородРождения_Город).Value;
            // A citizenship of 0 is later printed as Russia in PrintPersonData.
            data.CitizenShip = kch.GetValue(KchNum.Гражданство).Value.ToInt();
            data.RegistrationAddress = kch.GetValue(KchNum.РегАдрес).Value;
            data.ForeignAddress = kch.GetValue(KchNum.ЗагранАдрес).Value;
            data.ActualAddress = kch.GetValue(KchNum.ФактАдрес).Value;
            data.Phone = kch.GetValue(KchNum.Телефон).Value;
            data.Passport = kch.GetValue(KchNum.Паспорт).Value;

            // Returns a serialization round-trip copy rather than the instance built above.
            return data.Clone();
        }

        /// <summary>
        /// The person is identified by the current SNILS and FIO, not ChangedFIO; the changes go
        /// into ИзменившиесяДанные. The service block gets the caller's guid and the current UTC
        /// time in the sortable "s" format, yyyy-MM-ddTHH:mm:ss with no offset.
        /// </summary>
        protected override Adv2v2019Fuf GenerateAdvFuf(Adv2v2019PersonData person, string guid)
        {
            var fuf = new Adv2v2019Fuf
                          {
                              АДВ2 = new ТипАДВ2
                                         {
                                             СНИЛС = person.SNILS,
                                             ФИО = person.FIO.To_ТипФИО(),
                                             ИзменившиесяДанные = GetPersonChangesInfo(person),
                                             ДатаЗаполнения = new ТипDate(ReportData.Title.Date),
                                         },
                              СлужебнаяИнформация = new ТипСлужебнаяИнформация {GUID = guid, ДатаВремя = DateTime.UtcNow.ToString("s")}
                          };
            return fuf;
        }

        /// <summary>
        /// Each field is emitted only when its changed flag is set, and a cancel flag wins over the
        /// new value. ФИО is created only on the first name part that carries a new value, so it
        /// stays null when the name parts are only cancelled. Example: surname changed and
        /// cancelled, name changed gives ПризнакОтменыФамилии "1" and an ФИО holding only Имя.
        /// </summary>
        private ТипИзменившиесяДанные GetPersonChangesInfo(Adv2v2019PersonData person)
        {
            var changedData = new ТипИзменившиесяДанные();
            // Inside this block each cancel flag is read without its own changed flag, so a set
            // IsSurnameCanceled emits its marker whenever any of the three name parts is flagged
            // as changed.
            if (person.IsSurnameChanged || person.IsNameChanged || person.IsPatronymicChanged)
            {
                if (person.IsSurnameCanceled)
                {
                    changedData.ПризнакОтменыФамилии = "1";
                }
                else if (person.IsSurnameChanged)
                {
                    if (changedData.ФИО == null)
                        changedData.ФИО = new ТипФИО();

                    changedData.ФИО.Фамилия = person.ChangedFIO.Surname;
                }

                if (person.IsNameCanceled)
                {
                    changedData.ПризнакОтменыИмени = "1";
                }
                else if (person.IsNameChanged)
                {
                    if (changedData.ФИО == null)
                        changedData.ФИО = new ТипФИО();

                    changedData.ФИО.Имя = person.ChangedFIO.Name;
                }

                if (person.IsPatronymicCanceled)
                {
                    changedData.ПризнакОтменыОтчества = "1";
                }
                else if (person.IsPatronymicChanged)
                {
                    if (changedData.ФИО == null)
                        changedData.ФИО = new ТипФИО();

                    changedData.ФИО.Отчество = person.ChangedFIO.Patronymic;
                }
            }

            if (person.IsGenderChanged)
            {
                changedData.Пол = person.Gender;
            }

            if (person.IsBirthDayChanged)
            {
                changedData.ДатаРождения = new ТипDate(person.BirthDay);
            }

            if (person.IsCitizenShipChanged)
            {
                changedData.Гражданство = GetPersonCitizenshipInfo(person.CitizenShip);
            }

            if (person.IsPassportChanged)
            {
                changedData.УдостоверяющийДокумент = GetDocumentInfoFromString(person.Passport);
            }

            // Cancelling sends only the marker; otherwise all four birthplace parts are sent,
            // including empty ones, with Тип fixed to "1".
            if (person.IsBirthPlaceChanged)
            {
                if (person.IsBirthPlaceCanceled)
                {
                    changedData.ПризнакОтменыМестаРождения = "1";
                }
                else
                {
                    changedData.МестоРождения = new ТипМестоРождения
                                                    {
                                                        Тип = "1",
                                                        Город = person.BirthCity,
                                                        Район = person.BirthDistrict,
                                                        Регион = person.BirthRegion,
                                                        Страна = person.BirthCountry
                                                    };
                }
            }

            // The registration address is skipped when blank even if flagged, but the actual
            // address below has no blank check and is passed to GetAddressInfoFromString as is.
            if (person.IsRegistrationAddressChanged && !string.IsNullOrWhiteSpace(person.RegistrationAddress))
            {
                changedData.АдресРегистрации = GetAddressInfoFromString(person.RegistrationAddress);
            }

            if (person.IsActualAddressChanged)
            {
                changedData.АдресФактический = GetAddressInfoFromString(person.ActualAddress);
            }

            if (person.IsPhoneChanged)
            {
                // The single phone string becomes a one-element array.
                changedData.Телефоны = new ТипТелефоны {Телефон = new[] {person.Phone}};
            }
            return changedData;
        }

        /// <summary>
        /// The current SNILS and FIO are always printed in C6 and C8–C10. Changed items go below
        /// only when flagged, and here the cancel text for a name part requires that part's own
        /// changed flag too.
        /// </summary>
        protected override void PrintPersonData(IWorksheet sheet, Adv2v2019PersonData person)
        {
            sheet.Range("C6").FillToUpperIfNotEmpty(person.SNILS);
            sheet.Range("C8").FillToUpperIfNotEmpty(person.FIO.Surname);
            sheet.Range("C9").FillToUpperIfNotEmpty(person.FIO.Name);
            sheet.Range("C10").FillToUpperIfNotEmpty(person.FIO.Patronymic);
            if (person.IsSurnameChanged)
            {
                if (person.IsSurnameCanceled)
                {
                    sheet.Range("C12").Value = CanceledText;
                } else
                {
                    sheet.Range("C12").FillToUpperIfNotEmpty(person.ChangedFIO.Surname);
                }
            }
            if (person.IsNameChanged)
            {
                if (person.IsNameCanceled)
                {
                    sheet.Range("C13").Value = CanceledText;
                }
                else
                {
                    sheet.Range("C13").FillToUpperIfNotEmpty(person.ChangedFIO.Name);
                }
            }
            if (person.IsPatronymicChanged)
            {
                if (person.IsPatronymicCanceled)
                {
                    sheet.Range("C14").Value = CanceledText;
                }
                else
                {
                    sheet.Range("C14").FillToUpperIfNotEmpty(person.ChangedFIO.Patronymic);
                }
            }
            if (person.IsGenderChanged)
                sheet.Range("C15").FillToUpperIfNotEmpty(person.Gender);
            if (person.IsBirthDayChanged)
                sheet.Range("C16").FillByFormattedDateIfValid(person.BirthDay);
            // Birthplace rows D18–D21 hold city, district, region and country; on cancel D18 gets
            // the marker and the other three are set to empty strings.
            if (person.IsBirthPlaceChanged)
            {
                if (person.IsBirthPlaceCanceled)
                {
                    sheet.Range("D18").Value = CanceledText;
                    sheet.Range("D19").Value = "";
                    sheet.Range("D20").Value = "";
                    sheet.Range("D21").Value = "";
                }
                else
                {
                    sheet.Range("D18").FillToUpperIfNotEmpty(person.BirthCity);
                    sheet.Range("D19").FillToUpperIfNotEmpty(person.BirthDistrict);
                    sheet.Range("D20").FillToUpperIfNotEmpty(person.BirthRegion);
                    sheet.Range("D21").FillToUpperIfNotEmpty(person.BirthCountry);
                }
            }
            // The else binds to the ContainsKey test, so a citizenship code that is missing from
            // the lookup and is not 0 leaves C23 as the template had it.
            if (person.IsCitizenShipChanged)
                if (_citizenShipRef.ContainsKey(person.CitizenShip))
                    sheet.Range("C23").Value = _citizenShipRef[person.CitizenShip].ToUpper();
                else if (person.CitizenShip == 0)
                    //Если у сотрудника по В87 32 гражданство не заполнено, в макете автоматически проставляется Россия.
                    sheet.Range("C23").Value = "РОССИЯ";
            // The address parts go one per row from D26 down, e.g. three parts fill D26, D27 and
            // D28; how many rows are used depends on what SplitAddress returns.
            if (person.IsRegistrationAddressChanged && !string.IsNullOrWhiteSpace(person.RegistrationAddress))
            {
                var adrParts = SplitAddress(person.RegistrationAddress);
                for (int i = 0; i < adrParts.Length; i++)
                {
                    sheet.Range(string.Format("D{0}", 26 + i)).FillToUpperIfNotEmpty(adrParts[i]);
                }
            }
            // The actual address starts at D31 and is printed only when it is non-blank and its
            // string differs from the registration address.
            if (person.IsActualAddressChanged && !string.IsNullOrWhiteSpace(person.ActualAddress) &&
                person.ActualAddress != person.RegistrationAddress)
            {
                var adrParts = SplitAddress(person.ActualAddress);
                for (int i = 0; i < adrParts.Length; i++)
                {
                    sheet.Range(string.Format("D{0}", 31 + i)).FillToUpperIfNotEmpty(adrParts[i]);
                }
            }
            if (person.IsPhoneChanged)
                sheet.Range("C37").FillToUpperIfNotEmpty(person.Phone);
            // The passport string is parsed by Passport using the shared references. An unknown
            // document type prints "ПРОЧЕЕ", the series and number share row 42, the issue date
            // goes to C43, and the issuer text fills rows from C44 down.
            if (person.IsPassportChanged && !string.IsNullOrWhiteSpace(person.Passport))
            {
                var doc = new Passport(ManagersCommon.References) {StringValue = person.Passport};
                sheet.Range("C40").Value = _typeDocsPFRef.ContainsKey(doc.TypeDoc) ? _typeDocsPFRef[doc.TypeDoc] : "ПРОЧЕЕ";
                sheet.Range("C42").FillToUpperIfNotEmpty(doc.Ser);
                sheet.Range("F42").FillToUpperIfNotEmpty(doc.Num);
                sheet.Range("C43").FillByFormattedDateIfValid(doc.Date);
                var byParts = SplitDocumentIssuedBy(doc);
                for (int i = 0; i < byParts.Length; i++)
                {
                    sheet.Range(string.Format("C{0}", 44 + i)).FillToUpperIfNotEmpty(byParts[i]);
                }
            }
            // The fill date comes from the report title, and then A1 is made the active cell.
            sheet.Range("A49").FillByFormattedDateIfValid(ReportData.Title.Date);
            sheet.Cell(1, 1).Activate();
        }
    }

    /// <summary>
    /// Same root and declarations as ADV-1, except that the default namespace is the ADV-2 one.
    /// </summary>
    [XmlRoot("ЭДПФР")]
    [XmlNamespaceDeclaration("xmlns", "xsd", "http://www.w3.org/2001/XMLSchema-instance", 9)]
    [XmlNamespaceDeclaration("xmlns", "xmlns", "http://пф.рф/АДВ-2/2019-04-19", 10)]
    [XmlNamespaceDeclaration("xmlns", "УТ", "http://пф.рф/УТ/2017-08-21", 11)]
    [XmlNamespaceDeclaration("xmlns", "АФ", "http://пф.рф/АФ/2018-12-07", 12)]
    public class Adv2v2019Fuf
    {
        [XmlElement("АДВ-2")]
        public ТипАДВ2 АДВ2 { get; set; }
        public ТипСлужебнаяИнформация СлужебнаяИнформация { get; set; }
    }

    /// <summary>
    /// The SNILS and FIO that identify the person carry the УТ prefix; the change block and the
    /// fill date carry no prefix attribute.
    /// </summary>
    public class ТипАДВ2
    {
        [XmlNamespacePrefix("УТ")]
        public string СНИЛС { get; set; }
        [XmlNamespacePrefix("УТ")]
        public ТипФИО ФИО { get; set; }
        public ТипИзменившиесяДанные ИзменившиесяДанные { get; set; }
        public ТипDate ДатаЗаполнения { get; set; }
    }
}
