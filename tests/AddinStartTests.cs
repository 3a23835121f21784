using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ErpBS100;
using StdPlatBS100;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// The add-in's start (Empresa's events): schema upgrade with a default configuration, and the
    /// ribbon, whose configuration button only administrators get.
    /// </summary>
    public class AddinStartTests
    {
        private static string[] Column(ErpBS bso, string sql)
        {
            return bso.ConsultaDataTable(sql).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).OrderBy(v => v).ToArray();
        }

        private static string[] Ids(IEnumerable<StdBSPRibbonItem> items)
        {
            return items.Select(i => i.TabId + "/" + i.GroupId + "/" + i.Id).ToArray();
        }

        [Fact]
        public void StartUpgradesToVersionFourWithOnePaymentModePerMethodAndBuildsTheRibbon()
        {
            ErpBS bso = Company.New();

            const string modes = "SELECT m.cdu_easypaymethod FROM tdu_easypaymodos m JOIN tdu_easypay c ON c.cdu_id = m.configuracao";
            string[] methods = Enum.GetNames(typeof(EasyPayProxy.PaymentMethod)).OrderBy(v => v).ToArray();
            Assert.Equal(new[] { "4" }, Column(bso, "SELECT cdu_versaobd FROM tdu_easypay"));
            Assert.Equal(methods, Column(bso, modes));

            StdBSPRibbon ribbon = bso.DSO.Plat.Ribbon;
            Assert.Equal("EASYPAY", Assert.Single(ribbon.Tabs).Id);
            Assert.Equal(new[] { "EASYPAY//EASYPAY_Group" }, Ids(ribbon.Groups));
            Assert.Equal(new[] { "EASYPAY/EASYPAY_Group/EASYPAY_Config", "EASYPAY/EASYPAY_Group/PAYGD_DocumentExplorer" }, Ids(ribbon.Buttons));

            // Another user, not an administrator, starts the same company: no configuration button,
            // and the configuration is neither duplicated nor upgraded again.
            ErpBS user = ErpHost.Host.Abre(bso.Contexto.CodEmp, "user", "user");
            user.Contexto.ObjUtilizador.Administrador = false;
            ErpHost.Host.Arranca(user);

            Assert.Equal(new[] { "EASYPAY/EASYPAY_Group/PAYGD_DocumentExplorer" }, Ids(user.DSO.Plat.Ribbon.Buttons));
            Assert.Equal(new[] { "4" }, Column(user, "SELECT cdu_versaobd FROM tdu_easypay"));
            Assert.Equal(methods, Column(user, modes));
        }
    }
}
