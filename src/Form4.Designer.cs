namespace SetExternalInOutlook
{
    partial class Form4
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Domain";
            // 
            // Form4
            // 
            this.Name = "Form4";
            this.Text = "Add allowed sender domains";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
