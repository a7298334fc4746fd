namespace TelnoVik.KZ.Core
{
    /// <summary>Fields of the host's employee card, and the numbers of its references.</summary>
    public enum KchNum
    {
        Фамилия = 2,
        Имя,
        Отчество,
        СтраховойНомерПФР,
        Пол,
        ДатаРождения,
        ГородРождения_Страна,
        ГородРождения_Регион,
        ГородРождения_Район,
        ГородРождения_Город,
        Гражданство,
        РегАдрес,
        ЗагранАдрес,
        ФактАдрес,
        Телефон,
        Паспорт,
        /// <summary>The country reference (ОКСМ).</summary>
        _701OKSM = 701
    }
}
