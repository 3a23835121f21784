/*
 * Before the customer form saves, sets Cancel when Pri.Cliente_ValidaEasyPay rejects the current
 * customer, then runs the base handler.
 */
using Primavera.Extensibility.Base.Editors;
using Primavera.Extensibility.BusinessEntities;
using System;

namespace EasyPay.Editores
{
    public class EditorClientes : FichaClientes
    {
        public override void AntesDeGravar(ref bool Cancel, Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
        {
            Cancel = !Pri.Cliente_ValidaEasyPay(Cliente, BSO);

            base.AntesDeGravar(ref Cancel, e);
        }
    }
}
