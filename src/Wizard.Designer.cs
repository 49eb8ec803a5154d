namespace QuadeRio
{
    partial class Wizard
    {
        private void SaveAttachmentOnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Aspose.Email.Mapi.MapiAttachment a = cc2623919afc8b490f90f7c0e5807df4e[c0457042f9814b52c6afa494d45bd091b.Items.IndexOf(c0457042f9814b52c6afa494d45bd091b.SelectedItems[0])];

            cad84911d2c6a8271223d31afe63dae58.Filter = System.IO.Path.GetExtension(a.FileName) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62002) + System.IO.Path.GetExtension(a.FileName);
            cad84911d2c6a8271223d31afe63dae58.FileName = System.IO.Path.GetFileName(a.FileName);

            if (cad84911d2c6a8271223d31afe63dae58.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                a.Save(cad84911d2c6a8271223d31afe63dae58.FileName);
        }

        private void CheckSelectionOnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (c0080a5b3642f89cb1fa8029f73e49008.SelectedItems.Count <= 0)
                System.Windows.Forms.MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62007));
        }
    }
}
