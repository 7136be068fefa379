/*
 * Holds fixed Russian text tables for device settings: zone types, device names, event names with
 * short labels, output and relay modes, help texts and setting names. Every table except
 * NameOutBeep is an instance field, so a TypShDevice must be created to read them. The one method
 * reports the length of the relay table.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    class TypShDevice
    {
       
        /// <summary>
        /// Returns 6, the number of entries in NameReley.
        /// </summary>
        public int   GetCountRelayName()
        {
            return NameReley.Length;
        }

        

        /// <summary>
        /// Four zone types; the last entry marks a zone as not used.
        /// </summary>
        public String[] Name = { "Охранный", "Пожарный", "Технологический", "Не используется"};
        /// <summary>
        /// Three device names, indexed from 0.
        /// </summary>
        public String[] NameDevice = { "АРС", "Компьютер", "СМС_Модуль"};
        /// <summary>
        /// Full event names; an entry is found by the same index as the short label in
        /// NameStateDaldara, so both arrays must keep the same length and order.
        /// </summary>
        public String[] NameState = {"снят с охраны", "взят на охрану", "группа взята на охрану", "выход из помещения",
                                              "внимание", "неисправность", "тревога", "пожар", "аккумулятор разряжен", "включение", 
                                              "нет напряжения 220В", "есть напряжение 220В", "операция с ключом TM (добавление или удаление)", "неисправность внешних оповещателей", 
                                              "блокировка клавиатуры включена", "блокировка клавиатуры выключена", "установлено время в регистраторе", "установлен сетевой адрес",
                                              "выключение", "автоматика включена", "автоматика выключена", "блокировка пожаротушения включена", "блокировка пожаротушения выключена", 
                                              "заряд в норме", "заряд не в норме", "сброс ПУ", "пуск ПУ", "дистанционный пуск ПУ",
                                              "прибор не отвечает", "давление газа в норме", "давления газа не в норме", "переход в режим конфигурирования", "восстановление линии информационного канала связи",
                                              "обрыв линии информационного канала связи", "отключение  аккумулятора прибора",  "подключение аккумулятора прибора", "вскрытие прибора", "неисправность дополнительного РИП",
                                              "отключение звука с панели прибора", "запуск ключа в приборе", "результат тестирования НОРМА", "неисправность АКБ", "отключение выхода 12В по КЗ",
                                              "сработка технологического шлейфа","раздел снят с охраны","раздел взят на охрану", "раздел снят с охраны (управ. кл. ТМ, по типу СК или с тел.)", 
                                              "раздел взят на охрану (управ. кл. ТМ, по типу СК или с тел.)", "снят с охраны (управ. кл. ТМ, по типу СК или с тел.)","взят на охрану (управ. кл. ТМ, по типу СК или с тел.)",
                                              "выход из помещения", "ошибка конфигурации"};
        /// <summary>
        /// Has 52 short labels, matching NameState's 52 entries. For example, index 9 pairs
        /// "включение" with "ВКЛ", and index 10 pairs "нет напряжения 220В" with "-220". The same
        /// text appears at indices 3 and 50 in both arrays, so the text alone does not determine
        /// the index.
        /// </summary>
        public String[] NameStateDaldara = {"СНЯТ", "ВЗЯТ", "ГРУП", "ВЫХОД", 
                                                 "ВНИМ", "НЕИС", "ТРЕВ", "ПОЖАР", "РАЗ АКК", "ВКЛ", 
                                                 "-220", "+220", "КЛЮЧ", "НЕИС КЛ", 
                                                 "+БЛК", "-БЛК", "ЧАСЫ", "НОМ", "ВЫКЛ", 
                                                 "+АВТ", "-АВТ", "+ОСТ", "-ОСТ", "+ЗАР", "-ЗАР", 
                                                 "СБР", "ПУСК", "ДИСТ", "НЕОТ", "+ГАЗ", "-ГАЗ", "ПРОГ", 
                                                 "+ЛИН", "-ЛИН", "-АКК", "+АКК", "ВСКР", "-РИП", 
                                                 "-ЗВУК", "КЛ", "ТЕСТ НОР", "АКК НЕИС", 
                                                 "12В КЗ", "СРАБ","СНЯТ Р", "ВЗЯТ Р", "СН Р", 
                                                 "ВЗ Р", "СН", "ВЗ",  "ВЫХОД", "ОШИБКА"};
        /// <summary>
        /// Ten output modes, each prefixed with its own index and " - ", running from "0 - " to "9
        /// - ".
        /// </summary>
        public String[] NameKey = { "0 - Не используется", "1 - СО", "2 - Сирена (5 минут)", "3 - Сирена (постоянно)", "4 - Выход(вар.1 завод)",
                                             "5 - Выход (вар.2)", "6 - Блок речевого оповещения", "7 - Блок речевого оповещения (5 минут)", "8 - Технологический ШС", "9 - Неисправность"};
        /// <summary>
        /// The same ten modes in the same order without the number prefix, so one index picks the
        /// same mode in both tables.
        /// </summary>
        public String[] OldNameKey = { "Не используется", "СО", "Сирена (5 минут)", "Сирена (постоянно)", "Выход(вар.1 завод)",
                                                "Выход (вар.2)", "Блок речевого оповещения", "Блок речевого оповещения (5 минут)", "Технологический ШС", "Неисправность"};

        /// <summary>
        /// Six relay modes. Indices 1 and 2 differ only by the logic named in NameLogicRelay.
        /// </summary>
        public String[] NameReley = {    "Не используется", "Охрана с логикой Охрана", "Охрана с логикой Тревога", "Пожар", 
                                                  "Технологических ШС", "Неисправность"};

        /// <summary>
        /// Two logic choices, in the order used by relay modes 1 and 2.
        /// </summary>
        public String[] NameLogicRelay = {"Охрана", "Тревога"};

        /// <summary>
        /// Eight help texts. Multi-line entries separate their lines with "\r\n", the Windows line
        /// break, and are built by joining literals with +.
        /// </summary>
        public String[] Description = {    "- Разрешает прием SMS сообщений с номера телефона.",

                                                    "- Взятие шлейфа/раздела на орану;\r\n" +
                                                    "- Снятие шлейфа/раздела с охраны;\r\n" +
                                                    "- Постановка шлейфа на охрану с задержкой",

                                                    "- Тревога по охранным ШС",
                                                    "- Тревога по пожарным ШС",

                                                    "- Внимание попожарным ШС;\r\n" + 
                                                    "- Неисправность по пожарным ШС;\r\n" +
                                                    "- Блокировка пожарным ШС выключена;\r\n" +
                                                    "- Блокировка пожарным ШС включена;", 

                                                    "- Снята крышка прибора;" + 
                                                    "\r\n- Изменено время/дата;" + 
                                                    "\r\n- Неисправность по линии оповещения;\r\n" +
                                                    "- К.З. по цепи 12В;\r\n- Отключение звука;" +
                                                    "\r\n- Тест пройден;\r\n- Смена ключа ТМ;\r\n" +
                                                    "- Сработка технологического ШС;" +
                                                    "\r\n- Баланс;",

                                                    "- Прибое включен;" +
                                                    "\r\n- Выключена/выключена сеть 220В;" +
                                                    "\r\n- Включена/выключена АКБ;" +
                                                    "\r\n- Разряд АКБ;" +
                                                    "\r\n- неисправность АКБ при тесте;", 
                                                    
                                                    "- Признак отправки событий в цифровом формате."
                                                };


        /// <summary>
        /// Four entries, each spelled exactly as an entry of NameKey (indices 2, 1, 4 and 9), so an
        /// exact string comparison with NameKey matches them.
        /// </summary>
        public String[] DefaultKey = {"2 - Сирена (5 минут)", "1 - СО", "4 - Выход(вар.1 завод)", "9 - Неисправность"};


        /// <summary>
        /// Sixteen setting names, padded with trailing spaces toward the length of the longest,
        /// RepetitionInclusionAlarm, which has none. The padding is part of each string, so any
        /// comparison must include it.
        /// </summary>
        public String[] NameSetingSH = {"NameSH                  ",
                                                  "DelayOnOut              ",           
                                                  "DelayOnOut_OpenDoor     ",
                                                  "DelayOnIn               ",
                                                  "AvtoPerevzyatie         ",           
                                                  "RepetitionInclusionAlarm",
                                                  "QuietAlarm              ",
                                                  "ManagementKeyTM         ",           
                                                  "RemoteReset             ",
                                                  "TimeOnOut               ", 
                                                  "TimeOnIn                ",           
                                                  "TimeAvtoPerevzyatie     ",
                                                  "FireRetries             ", 
                                                  "FixationHS              ",           
                                                  "DryContactHS            ",
                                                  "OutBeepHS               "
                                                  };
       
        /// <summary>
        /// Static, unlike the other tables, so it is read through the class name without an
        /// instance; it holds three values.
        /// </summary>
        static public String[] NameOutBeep = {"ВНУТ", "НЕТ", "ДА"};
    }//class TypShDevice
}
