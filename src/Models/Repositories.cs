using System.Linq;

namespace HomeShop.Models
{
    public interface ILoginRepository
    {
        bool checkUname(string name);
        void Activate(Customer c, Login login);
        int checkValid(Login login);
    }

    public class loginRepository : ILoginRepository
    {
        KREntities db = new KREntities();

        public bool checkUname(string name)
        {
            return db.Logins.Any(x => x.username == name);
        }

        public void Activate(Customer c, Login login)
        {
            login.role = 3;
            c.Login = login;
            db.Customers.Add(c);
            db.SaveChanges();
        }

        public int checkValid(Login login)
        {
            Login l = db.Logins.FirstOrDefault(x => x.username == login.username && x.password == login.password);
            return l == null ? -1 : l.role;
        }
    }

    public interface IAdminRepository
    {
        Admin getadmin(string username);
        Login getLogin(string username);
        void updateAdmin(string username, Admin admin);
    }

    public class AdminRepository : IAdminRepository
    {
        KREntities db = new KREntities();

        public Admin getadmin(string username)
        {
            return db.Logins.Where(x => x.username == username).SelectMany(x => x.Admins).First();
        }

        public Login getLogin(string username)
        {
            return db.Logins.First(x => x.username == username);
        }

        public void updateAdmin(string username, Admin admin)
        {
            getadmin(username).name = admin.name;
            db.SaveChanges();
        }
    }
}
