/*
 * Before a sales document is duplicated, sets to null each user field whose name starts with
 * CDU_EASYPAY; if that throws, a warning asks the user to clear them manually, Cancel is left
 * untouched and the base handler still runs.
 */
using System;
using Primavera.Extensibility.Sales.Editors;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using StdPlatBS100;
using StdBE100;

namespace EasyPay.Editores
{
    /// <summary>
    /// Editor FichaVendas
    /// </summary>
    public class FichaVendas : EditorVendas
    {
        public override void AntesDeDuplicar(ref System.Boolean Cancel, ExtensibilityEventArgs e)
        {
            try
            {
                foreach (StdBECampo campo in base.DocumentoVenda.CamposUtil)
                {
                    // The prefix test ignores case because the name is upper-cased first.
                    if (campo.Nome.ToUpper().StartsWith("CDU_EASYPAY"))
                    {
                        campo.Valor = null;

                    }

                }
            }
            catch (Exception)
            {
                Engine.PSO.MensagensDialogos.MostraAviso("Ocorreu um erro ao limpar Campos Utilizador Easypay. Deve limpar manualmente.", StdPlatBS100.StdBSTipos.IconId.PRIError, "");
            }
            base.AntesDeDuplicar(ref Cancel, e);
        }

    }
}
