namespace ProjectNameSpace
{
    using System;
    using System.Windows.Forms;

    partial class ChangePassword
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
                this.button_Accept = new System.Windows.Forms.Button();
                this.textBox_OldPassword = new System.Windows.Forms.TextBox();
                this.textBox_NewPassword = new System.Windows.Forms.TextBox();
                this.textBox_ControlPassword = new System.Windows.Forms.TextBox();
                this.label1 = new System.Windows.Forms.Label();
                this.label2 = new System.Windows.Forms.Label();
                this.label3 = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // button_Accept
                // 
                this.button_Accept.Location = new System.Drawing.Point(198, 90);
                this.button_Accept.Name = "button_Accept";
                this.button_Accept.Size = new System.Drawing.Size(82, 23);
                this.button_Accept.TabIndex = 4;
                this.button_Accept.Text = "Принять";
                this.button_Accept.UseVisualStyleBackColor = true;
                this.button_Accept.Click += new System.EventHandler(this.button_Accept_Click);
                // 
                // textBox_OldPassword
                // 
                this.textBox_OldPassword.Location = new System.Drawing.Point(147, 12);
                this.textBox_OldPassword.MaxLength = 20;
                this.textBox_OldPassword.Name = "textBox_OldPassword";
                this.textBox_OldPassword.PasswordChar = '*';
                this.textBox_OldPassword.Size = new System.Drawing.Size(133, 20);
                this.textBox_OldPassword.TabIndex = 3;
                // 
                // textBox_NewPassword
                // 
                this.textBox_NewPassword.Location = new System.Drawing.Point(147, 38);
                this.textBox_NewPassword.MaxLength = 20;
                this.textBox_NewPassword.Name = "textBox_NewPassword";
                this.textBox_NewPassword.PasswordChar = '*';
                this.textBox_NewPassword.Size = new System.Drawing.Size(133, 20);
                this.textBox_NewPassword.TabIndex = 5;
                // 
                // textBox_ControlPassword
                // 
                this.textBox_ControlPassword.Location = new System.Drawing.Point(147, 64);
                this.textBox_ControlPassword.MaxLength = 20;
                this.textBox_ControlPassword.Name = "textBox_ControlPassword";
                this.textBox_ControlPassword.PasswordChar = '*';
                this.textBox_ControlPassword.Size = new System.Drawing.Size(133, 20);
                this.textBox_ControlPassword.TabIndex = 6;
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(12, 15);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(84, 13);
                this.label1.TabIndex = 7;
                this.label1.Text = "Старый пароль";
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(12, 41);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(80, 13);
                this.label2.TabIndex = 8;
                this.label2.Text = "Новый пароль";
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new System.Drawing.Point(12, 67);
                this.label3.Name = "label3";
                this.label3.Size = new System.Drawing.Size(112, 13);
                this.label3.TabIndex = 9;
                this.label3.Text = "Подтвердить пароль";
                // 
                // ChangePassword
                // 
                this.AcceptButton = this.button_Accept;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(292, 123);
                this.Controls.Add(this.label3);
                this.Controls.Add(this.label2);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.textBox_ControlPassword);
                this.Controls.Add(this.textBox_NewPassword);
                this.Controls.Add(this.button_Accept);
                this.Controls.Add(this.textBox_OldPassword);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "ChangePassword";
                this.Text = "Изменить пароль";
                this.Load += new System.EventHandler(this.ChangePassword_Load);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        
            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Button button_Accept;
            private System.Windows.Forms.TextBox textBox_OldPassword;
            private System.Windows.Forms.TextBox textBox_NewPassword;
            private System.Windows.Forms.TextBox textBox_ControlPassword;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.Label label3;
    }
}
