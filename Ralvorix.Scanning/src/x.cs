/*
 * Builds a lookup table that maps an integer key to an x.kh value for every catalog entry that
 * this method lists. For each entry, the key comes from calling aiw() on that catalog member. The
 * value is an x.kh built from the same member and a method group, which the language turns into a
 * delegate. All entries are added once, in source order, into a freshly allocated Dictionary, and
 * that dictionary is returned. The method keeps no state between calls, so each call rebuilds the
 * whole table from the catalog it is given.
 */
using System.Collections.Generic;

internal sealed partial class x {
    private static Dictionary<int, x.kh> bqr(cs catalog) {
        // The capacity of 256 is chosen ahead of the 205 Add calls below. Because 205 is below
        // 256, the dictionary never has to grow and rehash while it is being filled. If more
        // entries are added later and the count passes the capacity, the table still works, but it
        // will resize once during construction.
        Dictionary<int, x.kh> resolvers = new Dictionary<int, x.kh>(256);
        // The same pattern repeats on every line down to the return. C# evaluates arguments left
        // to right, so catalog.yd.aiw() runs to produce the key before the x.kh constructor runs
        // with catalog.yd and the delegate. The method group btg is passed without being called;
        // only a delegate pointing at it is stored. Its body does not run while the table is
        // built.
        resolvers.Add(catalog.yd.aiw(), new x.kh(catalog.yd, btg));
        // Each entry pairs a catalog member with its own method group. The key, however, comes
        // from aiw() on that member, not from the member's position in this list. So reordering
        // these lines changes which Add would throw first on a clash, but it does not change the
        // lookup results.
        resolvers.Add(catalog.zc.aiw(), new x.kh(catalog.zc, bxj));
        resolvers.Add(catalog.afg.aiw(), new x.kh(catalog.afg, bry));
        resolvers.Add(catalog.xu.aiw(), new x.kh(catalog.xu, bts));
        resolvers.Add(catalog.xc.aiw(), new x.kh(catalog.xc, buy));
        resolvers.Add(catalog.yg.aiw(), new x.kh(catalog.yg, brk));
        resolvers.Add(catalog.ada.aiw(), new x.kh(catalog.ada, btq));
        resolvers.Add(catalog.ade.aiw(), new x.kh(catalog.ade, buv));
        resolvers.Add(catalog.abs.aiw(), new x.kh(catalog.abs, byh));
        resolvers.Add(catalog.afj.aiw(), new x.kh(catalog.afj, bwy));
        resolvers.Add(catalog.xh.aiw(), new x.kh(catalog.xh, brl));
        resolvers.Add(catalog.ym.aiw(), new x.kh(catalog.ym, bvv));
        resolvers.Add(catalog.aab.aiw(), new x.kh(catalog.aab, bye));
        resolvers.Add(catalog.acs.aiw(), new x.kh(catalog.acs, bvu));
        resolvers.Add(catalog.acj.aiw(), new x.kh(catalog.acj, buj));
        resolvers.Add(catalog.adu.aiw(), new x.kh(catalog.adu, bwj));
        resolvers.Add(catalog.ye.aiw(), new x.kh(catalog.ye, bxn));
        resolvers.Add(catalog.aba.aiw(), new x.kh(catalog.aba, bux));
        resolvers.Add(catalog.aaq.aiw(), new x.kh(catalog.aaq, bvn));
        resolvers.Add(catalog.aes.aiw(), new x.kh(catalog.aes, bqp));
        resolvers.Add(catalog.xq.aiw(), new x.kh(catalog.xq, bwg));
        resolvers.Add(catalog.zi.aiw(), new x.kh(catalog.zi, brg));
        resolvers.Add(catalog.aek.aiw(), new x.kh(catalog.aek, bvs));
        resolvers.Add(catalog.abm.aiw(), new x.kh(catalog.abm, bxe));
        resolvers.Add(catalog.yh.aiw(), new x.kh(catalog.yh, bsn));
        resolvers.Add(catalog.acd.aiw(), new x.kh(catalog.acd, byc));
        resolvers.Add(catalog.aer.aiw(), new x.kh(catalog.aer, bxm));
        resolvers.Add(catalog.adi.aiw(), new x.kh(catalog.adi, bsl));
        resolvers.Add(catalog.aaw.aiw(), new x.kh(catalog.aaw, bsv));
        resolvers.Add(catalog.zn.aiw(), new x.kh(catalog.zn, bub));
        resolvers.Add(catalog.aed.aiw(), new x.kh(catalog.aed, bww));
        resolvers.Add(catalog.aeh.aiw(), new x.kh(catalog.aeh, bqt));
        resolvers.Add(catalog.zx.aiw(), new x.kh(catalog.zx, bse));
        // Every line here uses the same member twice, once for the key and once as the first
        // constructor argument. Pointing the key and the value at different members would pair an
        // entry with another member's key.
        resolvers.Add(catalog.adt.aiw(), new x.kh(catalog.adt, bsx));
        resolvers.Add(catalog.acu.aiw(), new x.kh(catalog.acu, bwe));
        resolvers.Add(catalog.aai.aiw(), new x.kh(catalog.aai, btv));
        resolvers.Add(catalog.xy.aiw(), new x.kh(catalog.xy, bxr));
        resolvers.Add(catalog.aeb.aiw(), new x.kh(catalog.aeb, bxv));
        resolvers.Add(catalog.abh.aiw(), new x.kh(catalog.abh, btm));
        resolvers.Add(catalog.zl.aiw(), new x.kh(catalog.zl, bqq));
        resolvers.Add(catalog.abw.aiw(), new x.kh(catalog.abw, bsm));
        resolvers.Add(catalog.acn.aiw(), new x.kh(catalog.acn, bvc));
        resolvers.Add(catalog.act.aiw(), new x.kh(catalog.act, bxs));
        resolvers.Add(catalog.zo.aiw(), new x.kh(catalog.zo, bwt));
        resolvers.Add(catalog.adg.aiw(), new x.kh(catalog.adg, bqx));
        resolvers.Add(catalog.xm.aiw(), new x.kh(catalog.xm, bqy));
        resolvers.Add(catalog.aea.aiw(), new x.kh(catalog.aea, brv));
        resolvers.Add(catalog.abz.aiw(), new x.kh(catalog.abz, buc));
        resolvers.Add(catalog.zv.aiw(), new x.kh(catalog.zv, brq));
        resolvers.Add(catalog.adm.aiw(), new x.kh(catalog.adm, bxo));
        resolvers.Add(catalog.acr.aiw(), new x.kh(catalog.acr, brr));
        resolvers.Add(catalog.adz.aiw(), new x.kh(catalog.adz, bur));
        resolvers.Add(catalog.yv.aiw(), new x.kh(catalog.yv, btc));
        // If two members returned the same aiw() value, the second Add would throw. For example,
        // suppose catalog.yc.aiw() returned the same integer as catalog.yv.aiw() on the line
        // above. Then this line would raise ArgumentException, and the 53 entries already added
        // would be lost along with the dictionary.
        resolvers.Add(catalog.yc.aiw(), new x.kh(catalog.yc, bta));
        resolvers.Add(catalog.aag.aiw(), new x.kh(catalog.aag, bsa));
        resolvers.Add(catalog.adb.aiw(), new x.kh(catalog.adb, buu));
        resolvers.Add(catalog.aew.aiw(), new x.kh(catalog.aew, bre));
        resolvers.Add(catalog.ads.aiw(), new x.kh(catalog.ads, bxl));
        resolvers.Add(catalog.acb.aiw(), new x.kh(catalog.acb, btd));
        resolvers.Add(catalog.acv.aiw(), new x.kh(catalog.acv, bwa));
        resolvers.Add(catalog.acw.aiw(), new x.kh(catalog.acw, bvo));
        resolvers.Add(catalog.afi.aiw(), new x.kh(catalog.afi, buq));
        resolvers.Add(catalog.aae.aiw(), new x.kh(catalog.aae, bwn));
        resolvers.Add(catalog.aet.aiw(), new x.kh(catalog.aet, bsj));
        resolvers.Add(catalog.aca.aiw(), new x.kh(catalog.aca, bwm));
        resolvers.Add(catalog.aap.aiw(), new x.kh(catalog.aap, buo));
        resolvers.Add(catalog.zp.aiw(), new x.kh(catalog.zp, bsf));
        resolvers.Add(catalog.aaj.aiw(), new x.kh(catalog.aaj, bqz));
        resolvers.Add(catalog.adk.aiw(), new x.kh(catalog.adk, bwv));
        resolvers.Add(catalog.aeo.aiw(), new x.kh(catalog.aeo, byk));
        resolvers.Add(catalog.yb.aiw(), new x.kh(catalog.yb, brn));
        resolvers.Add(catalog.adh.aiw(), new x.kh(catalog.adh, bwk));
        resolvers.Add(catalog.yq.aiw(), new x.kh(catalog.yq, brs));
        resolvers.Add(catalog.afk.aiw(), new x.kh(catalog.afk, bve));
        resolvers.Add(catalog.abx.aiw(), new x.kh(catalog.abx, bya));
        resolvers.Add(catalog.adx.aiw(), new x.kh(catalog.adx, bqv));
        resolvers.Add(catalog.acc.aiw(), new x.kh(catalog.acc, btl));
        resolvers.Add(catalog.aan.aiw(), new x.kh(catalog.aan, byj));
        resolvers.Add(catalog.abg.aiw(), new x.kh(catalog.abg, bra));
        resolvers.Add(catalog.yj.aiw(), new x.kh(catalog.yj, bvh));
        resolvers.Add(catalog.adq.aiw(), new x.kh(catalog.adq, bwb));
        resolvers.Add(catalog.yl.aiw(), new x.kh(catalog.yl, bxq));
        resolvers.Add(catalog.adp.aiw(), new x.kh(catalog.adp, bwx));
        resolvers.Add(catalog.abk.aiw(), new x.kh(catalog.abk, brz));
        resolvers.Add(catalog.aau.aiw(), new x.kh(catalog.aau, bvr));
        resolvers.Add(catalog.zb.aiw(), new x.kh(catalog.zb, byi));
        resolvers.Add(catalog.acx.aiw(), new x.kh(catalog.acx, bru));
        resolvers.Add(catalog.zm.aiw(), new x.kh(catalog.zm, but));
        resolvers.Add(catalog.aaz.aiw(), new x.kh(catalog.aaz, bwz));
        resolvers.Add(catalog.yp.aiw(), new x.kh(catalog.yp, bwr));
        resolvers.Add(catalog.abq.aiw(), new x.kh(catalog.abq, bvz));
        resolvers.Add(catalog.aah.aiw(), new x.kh(catalog.aah, bst));
        resolvers.Add(catalog.zw.aiw(), new x.kh(catalog.zw, byg));
        resolvers.Add(catalog.ze.aiw(), new x.kh(catalog.ze, bwd));
        resolvers.Add(catalog.aep.aiw(), new x.kh(catalog.aep, bqw));
        resolvers.Add(catalog.acp.aiw(), new x.kh(catalog.acp, bvy));
        resolvers.Add(catalog.xn.aiw(), new x.kh(catalog.xn, byb));
        resolvers.Add(catalog.acz.aiw(), new x.kh(catalog.acz, bsh));
        resolvers.Add(catalog.xl.aiw(), new x.kh(catalog.xl, bxi));
        resolvers.Add(catalog.abr.aiw(), new x.kh(catalog.abr, brd));
        resolvers.Add(catalog.aff.aiw(), new x.kh(catalog.aff, buf));
        resolvers.Add(catalog.ach.aiw(), new x.kh(catalog.ach, buh));
        resolvers.Add(catalog.ya.aiw(), new x.kh(catalog.ya, bva));
        // The Add calls have no dependencies on each other. No entry reads from the dictionary,
        // and no entry relies on an earlier one being present. Their order therefore matters only
        // for which duplicate key, if any, is reported first.
        resolvers.Add(catalog.zh.aiw(), new x.kh(catalog.zh, bvp));
        resolvers.Add(catalog.aco.aiw(), new x.kh(catalog.aco, bte));
        resolvers.Add(catalog.xp.aiw(), new x.kh(catalog.xp, btj));
        resolvers.Add(catalog.abv.aiw(), new x.kh(catalog.abv, brm));
        resolvers.Add(catalog.xj.aiw(), new x.kh(catalog.xj, bsg));
        resolvers.Add(catalog.yf.aiw(), new x.kh(catalog.yf, bwu));
        resolvers.Add(catalog.adl.aiw(), new x.kh(catalog.adl, btx));
        resolvers.Add(catalog.aez.aiw(), new x.kh(catalog.aez, bui));
        resolvers.Add(catalog.zt.aiw(), new x.kh(catalog.zt, btt));
        resolvers.Add(catalog.aad.aiw(), new x.kh(catalog.aad, bvb));
        resolvers.Add(catalog.acy.aiw(), new x.kh(catalog.acy, buw));
        resolvers.Add(catalog.aei.aiw(), new x.kh(catalog.aei, bxd));
        resolvers.Add(catalog.adj.aiw(), new x.kh(catalog.adj, bwp));
        resolvers.Add(catalog.xi.aiw(), new x.kh(catalog.xi, brj));
        resolvers.Add(catalog.yr.aiw(), new x.kh(catalog.yr, bti));
        resolvers.Add(catalog.acl.aiw(), new x.kh(catalog.acl, bwc));
        resolvers.Add(catalog.aen.aiw(), new x.kh(catalog.aen, bso));
        resolvers.Add(catalog.yt.aiw(), new x.kh(catalog.yt, bxx));
        resolvers.Add(catalog.ys.aiw(), new x.kh(catalog.ys, brb));
        resolvers.Add(catalog.abf.aiw(), new x.kh(catalog.abf, bws));
        resolvers.Add(catalog.adr.aiw(), new x.kh(catalog.adr, bsi));
        resolvers.Add(catalog.aef.aiw(), new x.kh(catalog.aef, bvx));
        resolvers.Add(catalog.abi.aiw(), new x.kh(catalog.abi, btb));
        resolvers.Add(catalog.xz.aiw(), new x.kh(catalog.xz, bxh));
        resolvers.Add(catalog.ado.aiw(), new x.kh(catalog.ado, bvf));
        resolvers.Add(catalog.aem.aiw(), new x.kh(catalog.aem, bug));
        resolvers.Add(catalog.abn.aiw(), new x.kh(catalog.abn, bxa));
        resolvers.Add(catalog.zu.aiw(), new x.kh(catalog.zu, bxz));
        resolvers.Add(catalog.aex.aiw(), new x.kh(catalog.aex, bxw));
        resolvers.Add(catalog.acg.aiw(), new x.kh(catalog.acg, bvi));
        resolvers.Add(catalog.acm.aiw(), new x.kh(catalog.acm, bty));
        resolvers.Add(catalog.abd.aiw(), new x.kh(catalog.abd, bsb));
        resolvers.Add(catalog.zg.aiw(), new x.kh(catalog.zg, bsy));
        resolvers.Add(catalog.aci.aiw(), new x.kh(catalog.aci, bri));
        resolvers.Add(catalog.zr.aiw(), new x.kh(catalog.zr, brp));
        resolvers.Add(catalog.aej.aiw(), new x.kh(catalog.aej, bsz));
        resolvers.Add(catalog.zk.aiw(), new x.kh(catalog.zk, bsc));
        resolvers.Add(catalog.adv.aiw(), new x.kh(catalog.adv, bxy));
        resolvers.Add(catalog.aac.aiw(), new x.kh(catalog.aac, bud));
        resolvers.Add(catalog.aax.aiw(), new x.kh(catalog.aax, bum));
        resolvers.Add(catalog.xg.aiw(), new x.kh(catalog.xg, bun));
        resolvers.Add(catalog.yz.aiw(), new x.kh(catalog.yz, brx));
        resolvers.Add(catalog.afe.aiw(), new x.kh(catalog.afe, buz));
        resolvers.Add(catalog.abj.aiw(), new x.kh(catalog.abj, bqu));
        resolvers.Add(catalog.yn.aiw(), new x.kh(catalog.yn, bth));
        resolvers.Add(catalog.afc.aiw(), new x.kh(catalog.afc, bue));
        resolvers.Add(catalog.acq.aiw(), new x.kh(catalog.acq, bsk));
        resolvers.Add(catalog.abt.aiw(), new x.kh(catalog.abt, bxg));
        resolvers.Add(catalog.aay.aiw(), new x.kh(catalog.aay, byl));
        resolvers.Add(catalog.yk.aiw(), new x.kh(catalog.yk, btn));
        resolvers.Add(catalog.xt.aiw(), new x.kh(catalog.xt, brc));
        resolvers.Add(catalog.yy.aiw(), new x.kh(catalog.yy, buk));
        resolvers.Add(catalog.zj.aiw(), new x.kh(catalog.zj, bul));
        resolvers.Add(catalog.adc.aiw(), new x.kh(catalog.adc, bqs));
        resolvers.Add(catalog.yx.aiw(), new x.kh(catalog.yx, bxu));
        resolvers.Add(catalog.zd.aiw(), new x.kh(catalog.zd, bvg));
        resolvers.Add(catalog.yu.aiw(), new x.kh(catalog.yu, bxk));
        // The method group passed here has the same name as this method. Creating a delegate from
        // it only stores a reference, so nothing recurses while the table is filled. Recursion
        // could happen only if some later code invoked that delegate.
        resolvers.Add(catalog.aev.aiw(), new x.kh(catalog.aev, bqr));
        resolvers.Add(catalog.abp.aiw(), new x.kh(catalog.abp, bvk));
        resolvers.Add(catalog.aee.aiw(), new x.kh(catalog.aee, bwo));
        resolvers.Add(catalog.aat.aiw(), new x.kh(catalog.aat, bvt));
        resolvers.Add(catalog.ack.aiw(), new x.kh(catalog.ack, bua));
        resolvers.Add(catalog.xv.aiw(), new x.kh(catalog.xv, brh));
        resolvers.Add(catalog.xx.aiw(), new x.kh(catalog.xx, bvd));
        resolvers.Add(catalog.aec.aiw(), new x.kh(catalog.aec, btu));
        resolvers.Add(catalog.aby.aiw(), new x.kh(catalog.aby, btk));
        resolvers.Add(catalog.afh.aiw(), new x.kh(catalog.afh, bwf));
        resolvers.Add(catalog.xe.aiw(), new x.kh(catalog.xe, bsr));
        resolvers.Add(catalog.adf.aiw(), new x.kh(catalog.adf, brf));
        resolvers.Add(catalog.afa.aiw(), new x.kh(catalog.afa, brw));
        resolvers.Add(catalog.za.aiw(), new x.kh(catalog.za, bvl));
        resolvers.Add(catalog.xr.aiw(), new x.kh(catalog.xr, bxc));
        resolvers.Add(catalog.zq.aiw(), new x.kh(catalog.zq, bto));
        resolvers.Add(catalog.adw.aiw(), new x.kh(catalog.adw, bxf));
        resolvers.Add(catalog.aeg.aiw(), new x.kh(catalog.aeg, bxp));
        resolvers.Add(catalog.adn.aiw(), new x.kh(catalog.adn, bwi));
        resolvers.Add(catalog.ael.aiw(), new x.kh(catalog.ael, btr));
        resolvers.Add(catalog.afd.aiw(), new x.kh(catalog.afd, btf));
        resolvers.Add(catalog.abe.aiw(), new x.kh(catalog.abe, brt));
        resolvers.Add(catalog.zs.aiw(), new x.kh(catalog.zs, bup));
        // Adding a new catalog member means adding one line in this form. Its aiw() result must
        // differ from all 205 existing keys, and its method group must fit whatever delegate type
        // the x.kh constructor expects. Otherwise the build either throws at run time or fails to
        // compile.
        resolvers.Add(catalog.abu.aiw(), new x.kh(catalog.abu, bvj));
        resolvers.Add(catalog.aeq.aiw(), new x.kh(catalog.aeq, bsw));
        resolvers.Add(catalog.abc.aiw(), new x.kh(catalog.abc, bwl));
        resolvers.Add(catalog.aar.aiw(), new x.kh(catalog.aar, bsu));
        resolvers.Add(catalog.aao.aiw(), new x.kh(catalog.aao, bss));
        resolvers.Add(catalog.aey.aiw(), new x.kh(catalog.aey, bvm));
        resolvers.Add(catalog.xo.aiw(), new x.kh(catalog.xo, bsp));
        resolvers.Add(catalog.yi.aiw(), new x.kh(catalog.yi, byd));
        resolvers.Add(catalog.zf.aiw(), new x.kh(catalog.zf, byf));
        resolvers.Add(catalog.aal.aiw(), new x.kh(catalog.aal, bvw));
        resolvers.Add(catalog.xw.aiw(), new x.kh(catalog.xw, bxb));
        resolvers.Add(catalog.xk.aiw(), new x.kh(catalog.xk, bsd));
        resolvers.Add(catalog.aam.aiw(), new x.kh(catalog.aam, bsq));
        resolvers.Add(catalog.acf.aiw(), new x.kh(catalog.acf, bxt));
        resolvers.Add(catalog.abl.aiw(), new x.kh(catalog.abl, bwq));
        resolvers.Add(catalog.xf.aiw(), new x.kh(catalog.xf, bro));
        resolvers.Add(catalog.abb.aiw(), new x.kh(catalog.abb, bwh));
        resolvers.Add(catalog.yw.aiw(), new x.kh(catalog.yw, btz));
        resolvers.Add(catalog.abo.aiw(), new x.kh(catalog.abo, bvq));
        resolvers.Add(catalog.zz.aiw(), new x.kh(catalog.zz, btp));
        resolvers.Add(catalog.yo.aiw(), new x.kh(catalog.yo, btw));
        resolvers.Add(catalog.ace.aiw(), new x.kh(catalog.ace, bus));
        // Returns the fully populated table. This point is reached only if all 205 Add calls
        // succeeded. A failure in any key computation, constructor or Add call propagates to the
        // caller instead, and no partly filled dictionary is returned.
        return resolvers;
    }
}
