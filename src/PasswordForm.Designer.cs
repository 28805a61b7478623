namespace ProjectNameSpace
{
    using System;
    using System.Windows.Forms;

    partial class PasswordForm
    {

            protected override void Dispose (bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose ( );
                }
                base.Dispose (disposing);
            }

            private void InitializeComponent ( )
            {
                this.textBox_Password = new System.Windows.Forms.TextBox();
                this.label1 = new System.Windows.Forms.Label();
                this.button_Accept = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // textBox_Password
                // 
                this.textBox_Password.Location = new System.Drawing.Point(9, 27);
                this.textBox_Password.MaxLength = 20;
                this.textBox_Password.Name = "textBox_Password";
                this.textBox_Password.PasswordChar = '*';
                this.textBox_Password.Size = new System.Drawing.Size(133, 20);
                this.textBox_Password.TabIndex = 0;
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(6, 9);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(227, 13);
                this.label1.TabIndex = 1;
                this.label1.Text = "Для доступа к настройкам введите пароль";
                // 
                // button_Accept
                // 
                this.button_Accept.Location = new System.Drawing.Point(151, 25);
                this.button_Accept.Name = "button_Accept";
                this.button_Accept.Size = new System.Drawing.Size(82, 23);
                this.button_Accept.TabIndex = 2;
                this.button_Accept.Text = "Принять";
                this.button_Accept.UseVisualStyleBackColor = true;
                this.button_Accept.Click += new System.EventHandler(this.button_Accept_Click);
                // 
                // PasswordForm
                // 
                this.AcceptButton = this.button_Accept;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(241, 57);
                this.Controls.Add(this.button_Accept);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.textBox_Password);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "PasswordForm";
                this.Text = "Окно пароля";
                this.Load += new System.EventHandler(this.PasswordForm_Load);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        
            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.TextBox textBox_Password;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.Button button_Accept;
    }
}
