using Primavera.Extensibility.Base.Editors;
using Primavera.Extensibility.BusinessEntities;
using System;

namespace GardaTro.Editores
{
    public class EditorClientes : FichaClientes
    {
        public override void AntesDeGravar(ref bool Cancel, ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
        {
            // The form blocks the save when the gateway field check fails.
            Cancel = !Pri.Cliente_ValidaGardaTro(Cliente, BSO);

            base.AntesDeGravar(ref Cancel, e);
        }
    }
}
