/*
 * Reads a JSON receipt description from the file named by the first argument, then either only
 * tests the cash register driver or prints through it, and deletes the file afterwards. Main fills
 * the static fields VCheck, FileURL and json, and Run or Test creates the shared ECR object.
 * Printing and Registr use ECR without checking it, so they must run only after ECR is assigned.
 * Printing takes the register through enabling, a status check, a fiscal check and a mode change,
 * then prints either a report or a check whose items Registr sends one by one. Any driver error is
 * shown with its code and stops the sequence.
 */
using FprnM1C;
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;

namespace База_Квитанций
{
    static class Program
    {
        /// <summary>
        /// Данные чека из входного файла
        /// </summary>
        public static ValuesCheck VCheck;
        /// <summary>
        /// Путь к входному файлу
        /// </summary>
        public static string FileURL;
        /// <summary>
        /// Содержимое входного файла в формате JSON
        /// </summary>
        public static string json;
        /// <summary>
        /// Объявление переменной ECR.
        /// </summary>
        public static IFprnM45 ECR;

        /// <summary>
        /// COM objects and WinForms message boxes need a single-threaded apartment, and the driver
        /// object is created on this thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Only args[0] is used. If an argument is given but the file does not exist, the
            // program exits with no message; the error box appears only when there is no argument
            // at all.
            if (args.Length > 0)
            {
                if (File.Exists(args[0]))
                {
                    FileURL = args[0];
                    json = File.ReadAllText(FileURL);
                    // Malformed JSON throws here, outside any catch, and the file is then not
                    // deleted.
                    VCheck = JsonConvert.DeserializeObject<ValuesCheck>(json);
                    // Пустой файл или null: сообщаем и, как при ошибке разбора, оставляем файл
                    if (VCheck == null)
                    {
                        MessageBox.Show("Входной файл пуст", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Test only checks the driver and prints nothing; Run prints a report or a
                    // check.
                    if (VCheck.Test)
                    {
                        Test();
                    }
                    else
                    {
                        Run();
                    }
                    // Run and Test catch all exceptions and return normally after errors, so this
                    // line is reached and the file is deleted whether printing succeeded or not.
                    File.Delete(FileURL);
                }
            }
            else
            {
                MessageBox.Show("Не найден входной файл", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The catch also covers every exception from Printing, which then shows its own message.
        /// </summary>
        static void Run()
        {
            try
            {
                ECR = new FprnM1C.FprnM45();

                Printing();
            }
            catch (Exception ex)
            {
                // ECR is still null only if the constructor threw, so the null test picks the
                // creation message; any later exception shows its own text.
                MessageBox.Show(ECR == null ? "Не удалось создать объект общего драйвера ККМ!" : ex.Message, Application.ProductName,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        static void Test()
        {
            try
            {
                ECR = new FprnM1C.FprnM45();

                // This box appears before the device is enabled, so it confirms only that the
                // object was created.
                MessageBox.Show("Объект ККМ успешно создан!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ECR.DeviceEnabled = true;
                if (ECR.ResultCode != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                }
                // Unlike Printing, Test shows each error and carries on, so a failed status still
                // leads to the fiscal check and to disabling the device.
                if (ECR.GetStatus() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                }
                if (!ECR.Fiscal)
                {
                    MessageBox.Show("ККМ не фискализирована!", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("ККМ фискализирована!", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ECR.DeviceEnabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ECR == null ? "Не удалось создать объект общего драйвера ККМ!" : ex.Message, Application.ProductName,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Joins the code and text with a space; for example, code 5 and text "X" give "5 X".
        /// </summary>
        static void ErrorStat(int code, string text)
        {
            MessageBox.Show(code + " " + text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Returns false at the first item whose BeginItem or EndItem fails, after showing the
        /// error. Items registered before it stay in the open check until Printing cancels it. An
        /// empty Goods array returns true with nothing registered, and a null Goods throws, which
        /// Run reports.
        /// </summary>
        static bool Registr()
        {
            foreach (Goods item in VCheck.Goods)
            {
                if (ECR.BeginItem() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return false;
                }
                // Names longer than 128 characters are cut to their first 128, and the change is
                // written back into VCheck. A null Name throws here.
                if (item.Name.Length > 128)
                {
                    item.Name = item.Name.Substring(0, 128);
                }
                ECR.Name = item.Name;
                ECR.Price = item.Price;            // цена единицы номенклатуры
                ECR.Quantity = item.CountGoods;       // Количество номенклатуры
                ECR.TypeClose = item.PaymentType;
                ECR.TaxTypeNumber = 4;
                ECR.ItemType = item.ItemType;       // Тип номенклатурной единицы
                ECR.Summ = ECR.Price * ECR.Quantity;
                
                if (ECR.EndItem() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Needs ECR created and VCheck non-null. Only the item-failure path and the normal end of
        /// the check path set DeviceEnabled to false; every other return leaves the device as it
        /// was.
        /// </summary>
        static void Printing()
        {
            // разрешаем работу ККМ
            ECR.DeviceEnabled = true;
            if (ECR.ResultCode != 0)
            {
                ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                return;
            }
            if (ECR.GetStatus() != 0)
            {
                ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                return;
            }
            if (!ECR.Fiscal)
            {
                MessageBox.Show("ККМ не фискализирована!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // если чек открыт, его необходимо аннулировать
            if (ECR.CheckState != 0)
            {
                // A failed cancel stops here, before any mode change.
                if (ECR.CancelCheck() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }               
            }
            // снимаем отчёт
            if (VCheck.ZReport == true)
            {
                // This branch returns after Report without resetting the mode or disabling the
                // device, and it prints no check even if Goods has items.
                ECR.Password = "30";
                ECR.Mode = 3;
                if (ECR.SetMode() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }
                ECR.ReportType = 1;
                if (ECR.Report() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }
                return;
            }
            else
            {
                // переводим ККМ в режим регистрации документов    
                ECR.Password = "1";
                ECR.Mode = 1;
                if (ECR.SetMode() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }
                ECR.CheckType = VCheck.CheckType;
                ECR.CheckMode = 1;
                if (ECR.OpenCheck() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }
                // After a failed item, the results of the cleanup calls are not checked, because
                // Registr has already shown the error.
                if (Registr() == false)
                {
                    // аннулируем чек с частью позиций, возвращаем режим ВЫБОР и запрещаем работу ККМ
                    ECR.CancelCheck();
                    ECR.ResetMode();
                    ECR.DeviceEnabled = false;
                    return;
                }

                // Reached only after every item has passed EndItem.
                if (ECR.CloseCheck() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }

                // переводим ККМ в режим ВЫБОР
                if (ECR.ResetMode() != 0)
                {
                    ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                    return;
                }
            }

            // запрещаем работу с драйвером ККМ
            ECR.DeviceEnabled = false;
            // The setter reports nothing itself, so ResultCode is read to learn whether disabling
            // worked.
            if (ECR.ResultCode != 0)
            {
                ErrorStat(ECR.ResultCode, ECR.ResultDescription);
                return;
            }
        }
    }
}
