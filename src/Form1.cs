/*
 * A Windows form with one button that writes per-user input settings under HKEY_CURRENT_USER. A
 * click writes a keyboard layout substitute and an input method override, then renumbers the
 * zh-Hans-CN profile's entries so the added one ranks first. It then disables the button, shows a
 * message and exits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
namespace 简体中文美式键盘
{
    public class Form1 : Form
    {
        private IContainer components;
        private Button buttonAddInPut;

        public Form1()
        {
            this.InitializeComponent();
            this.Text = "Windows 10 1903 添加简体中文美式键盘 By galravex";
        }

        private void ButtonAddInPut_Click(object sender, EventArgs e)
        {
            RegistryKey local = Registry.CurrentUser;

            // CreateSubKey opens the key, or creates it when it is absent; so do the next two calls.
            RegistryKey subKey = local.CreateSubKey(@"Keyboard Layout\Substitutes", true);

            subKey.SetValue("00000804", "00000409");
            subKey.Close();

            subKey = local.CreateSubKey(@"Control Panel\International\User Profile", true);

            subKey.SetValue("InputMethodOverride", "0804:00000409");
            subKey.Close();

            subKey = local.CreateSubKey(@"Control Panel\International\User Profile\zh-Hans-CN",
                true);
            // Other names containing 0804: get 2, 3 and so on, in the order GetValueNames returns
            // them; for example, two existing entries become 2 and 3, which leaves 1 for the added
            // entry.
            int order = 2;
            foreach (var valueName in subKey.GetValueNames())
            {
                if (valueName.Contains("0804:") && valueName != "0804:00000409")
                {
                    subKey.SetValue(valueName, order);

                    order++;
                }
            }
            // The loop skips this name, so it ends with 1 whether or not it already existed.
            subKey.SetValue("0804:00000409", 1);
            subKey.Close();
            local.Close();

            this.buttonAddInPut.Enabled = false;
            MessageBox.Show("简体中文美式键盘已添加完成,重新启动电脑后生效!");
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonAddInPut = new Button();
            base.SuspendLayout();
            this.buttonAddInPut.Location = new Point(183, 125);
            this.buttonAddInPut.Name = "buttonAddInPut";
            this.buttonAddInPut.Size = new Size(185, 36);
            this.buttonAddInPut.TabIndex = 0;
            this.buttonAddInPut.Text = "添加简体中文美式键盘";
            this.buttonAddInPut.UseVisualStyleBackColor = true;
            this.buttonAddInPut.Click += new EventHandler(this.ButtonAddInPut_Click);
            base.AutoScaleDimensions = new SizeF(8f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(550, 287);
            base.Controls.Add(this.buttonAddInPut);
            base.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Margin = new Padding(3, 5, 3, 5);
            base.MaximizeBox = false;
            base.Name = "Form1";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);

        }
    }
}
