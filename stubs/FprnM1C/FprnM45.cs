// Заглушка COM-объекта FprnM1C.FprnM45 драйвера ККМ: ни регистратора, ни его драйвера здесь нет.
// Хранит состояние регистратора в памяти, пока живёт объект, и печатает в стандартный вывод то,
// что регистратор напечатал бы на чековой ленте.
using System;
using System.Globalization;

namespace FprnM1C
{
    public class FprnM45 : IFprnM45
    {
        /// <summary>
        /// Режим, в который регистратор вошёл по SetMode; 0 - режим ВЫБОР
        /// </summary>
        int currentMode;
        /// <summary>
        /// Сумма открытого чека
        /// </summary>
        double total;
        /// <summary>
        /// Включён ли регистратор
        /// </summary>
        bool enabled;

        public string Password { get; set; }
        public int Mode { get; set; }
        public int CheckType { get; set; }
        public int CheckMode { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public double Quantity { get; set; }
        public double Summ { get; set; }
        public int TypeClose { get; set; }
        public int TaxTypeNumber { get; set; }
        public int ItemType { get; set; }
        public int ReportType { get; set; }

        public int ResultCode { get; private set; }
        public string ResultDescription { get; private set; }
        public int CheckState { get; private set; }
        public bool Fiscal { get { return true; } }

        public bool DeviceEnabled
        {
            get { return enabled; }
            set { enabled = value; Result(true, 0, null); }
        }

        public int GetStatus()
        {
            return Result(enabled, -1, "Устройство не включено");
        }
        public int SetMode()
        {
            currentMode = Mode;
            return Result(true, 0, null);
        }
        public int ResetMode()
        {
            currentMode = 0;
            return Result(true, 0, null);
        }
        public int OpenCheck()
        {
            if (Result(currentMode == 1, -2, "Неверный режим") != 0) return ResultCode;
            CheckState = 1;
            total = 0;
            Console.WriteLine("ЧЕК, вид документа " + CheckType);
            return ResultCode;
        }
        public int CancelCheck()
        {
            CheckState = 0;
            return Result(true, 0, null);
        }
        public int BeginItem()
        {
            return CheckOpen();
        }
        public int EndItem()
        {
            if (CheckOpen() != 0) return ResultCode;
            if (Result(Quantity > 0, -4, "Неверное количество") != 0) return ResultCode;
            Console.WriteLine(Name + "  " + Number(Price) + " x " + Number(Quantity) + " = " + Number(Summ));
            total += Summ;
            return ResultCode;
        }
        public int CloseCheck()
        {
            if (CheckOpen() != 0) return ResultCode;
            Console.WriteLine("ИТОГ = " + Number(total));
            CheckState = 0;
            return ResultCode;
        }
        public int Report()
        {
            if (Result(currentMode == 3, -2, "Неверный режим") != 0) return ResultCode;
            Console.WriteLine("ОТЧЁТ, тип " + ReportType);
            return ResultCode;
        }

        /// <summary>
        /// Запоминает исход последней операции и возвращает его код
        /// </summary>
        int Result(bool ok, int code, string text)
        {
            ResultCode = ok ? 0 : code;
            ResultDescription = ok ? "Ошибок нет" : text;
            return ResultCode;
        }
        /// <summary>
        /// Отказ, если чек не открыт
        /// </summary>
        int CheckOpen()
        {
            return Result(CheckState != 0, -3, "Чек не открыт");
        }
        static string Number(double value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
