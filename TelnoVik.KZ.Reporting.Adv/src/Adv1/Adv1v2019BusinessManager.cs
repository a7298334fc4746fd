/*
 * Collects one person's data for the АДВ-1 report form and produces both a structured form object
 * and a printed worksheet from it. The class overrides members of AdvBusinessManagerBase.
 * CreatePersonData fills an Adv1v2019PersonData from the global LS record and its kch values.
 * GenerateAdvFuf maps that data into an Adv1v2019Fuf, adding the optional sections only when their
 * source text is present. PrintPersonData writes the same data into fixed cells of the ADV1_2019
 * template. Both GenerateAdvFuf and PrintPersonData omit the actual address when it is blank or
 * identical to the registration address.
 */
namespace TelnoVik.KZ.Reporting.Adv.Adv1
{
    using System;
    using System.Collections.Generic;
    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Core;
    using TelnoVik.KZ.Core.Reporting;
    using TelnoVik.KZ.OfficeInterop;
    using TelnoVik.KZ.Reporting.Adv.Common;
    using TelnoVik.KZ.Reporting.PF.Common;

    public class Adv1v2019BusinessManager : AdvBusinessManagerBase<Adv1v2019PersonData, Adv1v2019Fuf>
    {
        #region Переопределенные свойства и методы

        protected override IDictionary<string, string> FufPrefixes
        {
            get { return NS_АДВ_1_2019_04_19.Prefixes; }
        }

        protected override string RepType
        {
            get { return "АДВ-1"; }
        }

        protected override string WorkbookTemplatePath
        {
            get { return @"T_PFOND\ADV1_2019.xlt"; }
        }

        protected override string WorkbookCaption
        {
            get { return "Анкеты зарегистрированных лиц (АДВ-1)"; }
        }

        /// <summary>
        /// The sheet name joins the personnel number and the surname with an underscore, so Tn 125
        /// gives "125_" followed by the surname.
        /// </summary>
        protected override string GetWorksheetName(Adv1v2019PersonData personData)
        {
            return string.Format("{0}_{1}", personData.Tn, personData.FIO.Surname);
        }

        /// <summary>
        /// Only records with a positive Tn are accepted; a zero or negative Tn rejects the record.
        /// </summary>
        public override bool ShouldAcceptPersonData(Adv1v2019PersonData data)
        {
            return data.Tn > 0;
        }

        public Adv1v2019BusinessManager(ManagersCommon managersCommon, ReportCommon reportCommon)
            : base(managersCommon, reportCommon)
        {
        }

        /// <summary>
        /// Tn and LsId come straight from the global LS record, and every other field is read from
        /// its kch values. Gender is upper-cased, the birth date goes through ToKDate and
        /// citizenship through ToInt. The caller receives a Clone of the filled object, not the
        /// instance built here.
        /// </summary>
        public override Adv1v2019PersonData CreatePersonData()
        {
            var persData = new Adv1v2019PersonData();
            var lsData = ManagersCommon.LSList.GetGlobalLSData();
            persData.Tn = lsData.Tn;
            persData.LsId = lsData.Id;
            var kch = lsData.Kch();
            persData.FIO = new FIO
            {
                Surname = kch.GetValue(KchNum.Фамилия).Value,
                Name = kch.GetValue(KchNum.Имя).Value,
                Patronymic = kch.GetValue(KchNum.Отчество).Value
            };
            persData.SNILS = kch.GetValue(KchNum.СтраховойНомерПФР).Value;
            persData.Gender = kch.GetValue(KchNum.Пол).Value.ToUpper();
            persData.BirthDay = kch.GetValue(KchNum.ДатаРождения).Value.ToKDate();
            persData.BirthCountry = kch.GetValue(KchNum.ГородРождения_Страна).Value;
            persData.BirthRegion = kch.GetValue(KchNum.ГородРождения_Регион).Value;
            persData.BirthDistrict = kch.GetValue(KchNum.ГородРождения_Район).Value;
            persData.BirthCity = kch.GetValue(KchNum.ГородРождения_Город).Value;
            persData.CitizenShip = kch.GetValue(KchNum.Гражданство).Value.ToInt();
            persData.RegistrationAddress = kch.GetValue(KchNum.РегАдрес).Value;
            persData.ForeignAddress = kch.GetValue(KchNum.ЗагранАдрес).Value;
            persData.ActualAddress = kch.GetValue(KchNum.ФактАдрес).Value;
            persData.Phone = kch.GetValue(KchNum.Телефон).Value;
            persData.Passport = kch.GetValue(KchNum.Паспорт).Value;
            return persData.Clone();
        }

        /// <summary>
        /// The full name, gender, birth date, citizenship, identity document and fill date are set
        /// on every call. The fill date comes from the report title date. The service block carries
        /// the given guid and the current UTC time in the sortable "s" format
        /// (yyyy-MM-ddTHH:mm:ss).
        /// </summary>
        protected override Adv1v2019Fuf GenerateAdvFuf(Adv1v2019PersonData person, string guid)
        {
            var adv1 = new Adv1v2019Fuf
            {
                АДВ1 = new ТипАДВ1
                {
                    ФИО = ТипФИО_Helper.To_ТипФИО(person.FIO),
                    Пол = person.Gender,
                    ДатаРождения = new ТипDate(person.BirthDay),
                    Гражданство = GetPersonCitizenshipInfo(person.CitizenShip),
                    УдостоверяющийДокумент = GetDocumentInfoFromString(person.Passport),
                    ДатаЗаполнения = new ТипDate(ReportData.Title.Date)
                },
                СлужебнаяИнформация = new ТипСлужебнаяИнформация
                {
                    GUID = guid,
                    ДатаВремя = DateTime.UtcNow.ToString("s")
                }
            };

            // The birth-place section is created when at least one of its four parts is non-blank,
            // and its type is always "1". Blank parts are copied unchanged, so a record with only
            // a city still gets the section, with empty district, region and country.
            if (!string.IsNullOrWhiteSpace(person.BirthCity) ||
                !string.IsNullOrWhiteSpace(person.BirthDistrict) ||
                !string.IsNullOrWhiteSpace(person.BirthRegion) ||
                !string.IsNullOrWhiteSpace(person.BirthCountry))
            {
                adv1.АДВ1.МестоРождения = new ТипМестоРождения
                {
                    Тип = "1",
                    Город = person.BirthCity,
                    Район = person.BirthDistrict,
                    Регион = person.BirthRegion,
                    Страна = person.BirthCountry
                };
            }

            if (!string.IsNullOrWhiteSpace(person.RegistrationAddress))
            {
                adv1.АДВ1.АдресРегистрации = GetAddressInfoFromString(person.RegistrationAddress);
            }

            // The comparison with the registration address is an exact string match. Equal strings
            // produce only the registration block, and PrintPersonData applies the same rule.
            if (!string.IsNullOrWhiteSpace(person.ActualAddress) && person.ActualAddress != person.RegistrationAddress)
            {
                adv1.АДВ1.АдресФактический = GetAddressInfoFromString(person.ActualAddress);
            }

            if (!string.IsNullOrWhiteSpace(person.Phone))
            {
                // Only a single phone string is stored, wrapped in a one-element array.
                adv1.АДВ1.Телефоны = new ТипТелефоны { Телефон = new[] { person.Phone } };
            }

            return adv1;
        }

        /// <summary>
        /// Cell addresses are tied to the layout of the ADV1_2019 template. Text is written in
        /// upper case and only when it is non-empty.
        /// </summary>
        protected override void PrintPersonData(IWorksheet sheet, Adv1v2019PersonData person)
        {
            sheet.Range("C8").FillToUpperIfNotEmpty(person.FIO.Surname);
            sheet.Range("C9").FillToUpperIfNotEmpty(person.FIO.Name);
            sheet.Range("C10").FillToUpperIfNotEmpty(person.FIO.Patronymic);
            sheet.Range("C11").FillToUpperIfNotEmpty(person.Gender);
            sheet.Range("C12").FillByFormattedDateIfValid(person.BirthDay);
            sheet.Range("D14").FillToUpperIfNotEmpty(person.BirthCity);
            sheet.Range("D15").FillToUpperIfNotEmpty(person.BirthDistrict);
            sheet.Range("D16").FillToUpperIfNotEmpty(person.BirthRegion);
            sheet.Range("D17").FillToUpperIfNotEmpty(person.BirthCountry);
            // A citizenship code found in the reference is printed as its upper-cased name, and
            // that lookup is checked before the zero case. Code 0, when absent from the reference,
            // prints "РОССИЯ". Any other unknown code leaves C19 as it is.
            if (_citizenShipRef.ContainsKey(person.CitizenShip))
            {
                sheet.Range("C19").Value = _citizenShipRef[person.CitizenShip].ToUpper();
            }
            else if (person.CitizenShip == 0)
            {
                sheet.Range("C19").Value = "РОССИЯ";
            }

            if (!string.IsNullOrWhiteSpace(person.RegistrationAddress))
            {
                // The split address lines fill column D from row 22 downward, so three lines go to
                // D22, D23 and D24.
                var regLines = SplitAddress(person.RegistrationAddress);
                for (var i = 0; i < regLines.Length; i++)
                {
                    sheet.Range(string.Format("D{0}", 22 + i)).FillToUpperIfNotEmpty(regLines[i]);
                }
            }

            if (!string.IsNullOrWhiteSpace(person.ActualAddress) && person.ActualAddress != person.RegistrationAddress)
            {
                // The actual-address lines start at row 27 in the same column.
                var actLines = SplitAddress(person.ActualAddress);
                for (var i = 0; i < actLines.Length; i++)
                {
                    sheet.Range(string.Format("D{0}", 27 + i)).FillToUpperIfNotEmpty(actLines[i]);
                }
            }

            sheet.Range("C33").FillToUpperIfNotEmpty(person.Phone);
            if (!string.IsNullOrWhiteSpace(person.Passport))
            {
                var passport = new Passport(ManagersCommon.References) { StringValue = person.Passport };
                // The document type code is looked up in the PF type reference, and a code that is
                // not found prints "ПРОЧЕЕ". The series and number share row 38, in columns C and
                // F.
                sheet.Range("C36").Value = _typeDocsPFRef.ContainsKey(passport.TypeDoc) ? _typeDocsPFRef[passport.TypeDoc] : "ПРОЧЕЕ";
                sheet.Range("C38").FillToUpperIfNotEmpty(passport.Ser);
                sheet.Range("F38").FillToUpperIfNotEmpty(passport.Num);
                sheet.Range("C39").FillByFormattedDateIfValid(passport.Date);
                // The issuing-authority text is split into lines that fill column C from row 40
                // downward.
                var docByLines = SplitDocumentIssuedBy(passport);
                for (var i = 0; i < docByLines.Length; i++)
                {
                    sheet.Range(string.Format("C{0}", 40 + i)).FillToUpperIfNotEmpty(docByLines[i]);
                }
            }

            sheet.Range("A45").FillByFormattedDateIfValid(ReportData.Title.Date);
            // After filling, the cursor is placed back on A1.
            sheet.Cell(1, 1).Activate();
        }

        #endregion
    }
}
