/*
 * Runs the program's Main end to end from tests. Each test writes a JSON request to a temp file,
 * and Start runs Main on it while a timer closes every dialog and records its text. What the stub
 * register writes to the console is captured into printed. The assertions then check the printed
 * receipt or report, the dialogs, and the state left in the stub register read back through
 * Program.ECR.
 */
using FprnM1C;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace База_Квитанций
{
    /// <summary>
    /// Each test starts Program.Main as the user does, with the stand-in register it creates.
    /// Program keeps its state in static fields, so the tests of this one class run one by one.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Bread is 2 x 12.5 = 25.00 and Milk is 1 x 80 = 80.00, so a receipt holding both totals
        /// 105.00, as the first test expects.
        /// </summary>
        const string Bread = "{\"Name\":\"Хлеб\",\"CountGoods\":2,\"Price\":12.5,\"PaymentType\":1,\"ItemType\":1}";
        const string Milk = "{\"Name\":\"Молоко\",\"CountGoods\":1,\"Price\":80,\"PaymentType\":1,\"ItemType\":1}";

        /// <summary>
        /// Start sets this after each run to all text written to Console.Out during Main; it is an
        /// empty string when nothing was written.
        /// </summary>
        string printed;

        /// <summary>
        /// Program.ECR, the register Main created; IFprnM45 is an embedded interop type, so it is
        /// read by reflection.
        /// </summary>
        static FprnM45 ECR
        {
            // The cast holds because the stub class is the object stored there; the value is null
            // when Main created no register.
            get { return (FprnM45)typeof(Program).GetField("ECR").GetValue(null); }
        }

        [Fact]
        public void ReceiptPrintsEveryItemAndTotalThenDeletesFile()
        {
            string path = Write("{\"CheckType\":1,\"Goods\":[" + Bread + "," + Milk + "]}");

            Assert.Empty(Start(path));
            Assert.Contains("ЧЕК, вид документа 1", printed);
            Assert.Contains("Хлеб  12.50 x 2.00 = 25.00", printed);
            Assert.Contains("Молоко  80.00 x 1.00 = 80.00", printed);
            Assert.Contains("ИТОГ = 105.00", printed);
            Assert.Equal(4, ECR.TaxTypeNumber);
            Assert.Equal(0, ECR.CheckState);
            Assert.False(ECR.DeviceEnabled);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void ZReportPrintsReportThenDeletesFile()
        {
            string path = Write("{\"ZReport\":true}");

            Assert.Empty(Start(path));
            Assert.Contains("ОТЧЁТ, тип 1", printed);
            Assert.Equal("30", ECR.Password);
            Assert.DoesNotContain("ЧЕК", printed);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void TestShowsDialogsAndPrintsNothing()
        {
            string path = Write("{\"Test\":true,\"Goods\":[" + Bread + "]}");

            Assert.Equal(new[] { "Объект ККМ успешно создан!", "ККМ фискализирована!" }, Start(path));
            // An empty capture means the stub's OpenCheck, EndItem and Report wrote nothing during
            // this run.
            Assert.Equal("", printed);
            Assert.False(ECR.DeviceEnabled);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void NoArgumentShowsError()
        {
            Assert.Equal(new[] { "Не найден входной файл" }, Start());
            Assert.Null(ECR);
        }

        [Fact]
        public void RefusedItemShowsErrorAndStopsReceipt()
        {
            // CountGoods 0 makes the stub's EndItem refuse with code -4, since Quantity must be
            // positive; the expected dialog joins that code and the stub's description.
            string refused = "{\"Name\":\"Пусто\",\"CountGoods\":0,\"Price\":10}";
            string path = Write("{\"CheckType\":1,\"Goods\":[" + Bread + "," + refused + "," + Milk + "]}");

            Assert.Equal(new[] { "-4 Неверное количество" }, Start(path));
            Assert.Contains("Хлеб", printed);
            Assert.DoesNotContain("Молоко", printed);
            Assert.DoesNotContain("ИТОГ", printed);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void LongNameIsCutTo128Characters()
        {
            // The name is 200 characters long; only the 128 А's should reach ECR.Name, so no Б may
            // appear in the printed line.
            string name = new string('А', 128) + new string('Б', 72);
            string path = Write("{\"CheckType\":1,\"Goods\":[{\"Name\":\"" + name + "\",\"CountGoods\":1,\"Price\":5}]}");

            Assert.Empty(Start(path));
            Assert.Equal(name.Substring(0, 128), ECR.Name);
            Assert.DoesNotContain("Б", printed);
        }

        [Fact]
        public void MissingFileDoesNothing()
        {
            // A fresh GUID name gives a path at which no file exists.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

            Assert.Empty(Start(path));
            Assert.Equal("", printed);
            Assert.Null(ECR);
        }

        static string Write(string json)
        {
            // GUID file names keep runs from colliding; the tests expect Main to delete each file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(path, json);
            return path;
        }

        /// <summary>
        /// Runs Main on the arguments, closing each dialog it shows; returns the dialogs' texts.
        /// </summary>
        string[] Start(params string[] args)
        {
            var dialogs = new List<string>();
            // Forms already handled are kept here, so a form still open on a later tick is not
            // recorded or closed twice.
            var seen = new HashSet<Form>();
            TimerCallback closeDialogs = _ =>
            {
                lock (seen)
                {
                    Form[] forms;
                    try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                    catch (Exception) { return; } // the list changed meanwhile; the next tick looks again
                    // HashSet.Add returns false for forms already seen, so Where yields only new
                    // ones.
                    foreach (Form form in forms.Where(seen.Add))
                    {
                        // The private msgbox_text field's value is used when the form type has
                        // one; otherwise the form's caption is used.
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        dialogs.Add(text == null ? form.Text : (string)text.GetValue(form));
                        // The timer callback runs on a pool thread, so Close is posted to the
                        // form's own thread instead of being called directly.
                        form.BeginInvoke((Action)form.Close);
                    }
                }
            };
            // Clearing ECR first means a run that creates no register leaves null, as two of the
            // tests assert.
            typeof(Program).GetField("ECR").SetValue(null, null);
            var output = new StringWriter();
            TextWriter saved = Console.Out;
            Console.SetOut(output);
            try
            {
                // The first tick comes after 100 ms and then every 100 ms; disposing the timer
                // when Main returns stops the ticks.
                using (new System.Threading.Timer(closeDialogs, null, 100, 100))
                {
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { args });
                }
            }
            finally
            {
                // The console is restored even when Main throws, which Invoke reports as a
                // TargetInvocationException.
                Console.SetOut(saved);
            }
            printed = output.ToString();
            // The lock keeps a tick that is still running from adding a text while the list is
            // copied.
            lock (seen) return dialogs.ToArray();
        }
    }
}
