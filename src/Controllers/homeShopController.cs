/*
 * Public storefront: static pages, account creation, login and a username-availability check, with
 * the login logic delegated to the injected ILoginRepository. Home also acts as sign-out: it
 * deletes this session's cart rows and resets the username and cart count that the other
 * controllers read.
 */
using HomeShop.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class homeShopController : Controller
    {
        ILoginRepository lg;
        KREntities db = new KREntities();

        public homeShopController(ILoginRepository l)
        {
            lg = l;
        }
        
        public ActionResult login_pg()
        {
            return View();
        }

        public ActionResult Home()
        {
            List<Cart> cart = db.Carts.Where(x => x.session == Session.SessionID).ToList();
            foreach (Cart c in cart)
            {
                db.Carts.Remove(c);
                db.SaveChanges();
            }
            Session["username"] = null;
            Session["cart_count"] = 0;
            return View();
        }

        public ActionResult CreateAccount()
        {
            return View();
        }

        public ActionResult About_Us()
        {
            return View();
        }

        public ActionResult contact()
        {
            return Redirect("~/Contact/contact");
        }

        public ActionResult t_shirts()
        {
            return View();
        }

        public ActionResult cut_sew()
        {
            return View();
        }

        public JsonResult checkUsername(string u_name)
        {
            // Returned as JSON with GET allowed, so a plain HTTP GET, such as one from a
            // client-side script, can call this check.
            bool flag = lg.checkUname(u_name);
            return Json(flag, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ActivateAccount(Customer c, Login login)
        {
            // The new customer is signed in at once by storing the username, and is then sent to
            // the customer home.
            lg.Activate(c,login);
            Session["username"] = login.username;
            return Redirect("~/Customer/Home");
        }

        public ActionResult invalid_login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult confirm_Login(Login login)
        {
            // checkValid returns -1 on failure and a role number otherwise: 1 goes to admin, 2 to
            // company and 3 to customer, the same numbers that hasRole checks elsewhere.
            int check = lg.checkValid(login);
            if (check != -1)
            {
                Session["username"] = login.username;

                // Any other value besides -1 leaves the username in the session but still falls
                // through to invalid_login.
                if (check == 1) { return Redirect("~/Admin/Home"); }
                else if (check == 2) { return Redirect("~/Company/Home"); }
                else if (check == 3) { return Redirect("~/Customer/Home"); }
            }

            return Redirect("~/homeShop/invalid_login");
        }
    }
}
