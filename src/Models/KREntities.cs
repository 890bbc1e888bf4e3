using System.Configuration;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace HomeShop.Models
{
    public class KREntities : DbContext
    {
        public DbSet<Login> Logins { get; set; }
        public DbSet<Admin> Admins { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<Item> Items { get; set; }
        public DbSet<Cart> Carts { get; set; }
        public DbSet<order> orders { get; set; }
        public DbSet<Contact> Contacts { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            options.UseNpgsql(ConfigurationManager.ConnectionStrings["KREntities"].ConnectionString);
        }

        public bool hasRole(string username, int role)
        {
            return Logins.Any(x => x.username == username && x.role == role);
        }

        // role: 1 admin, 2 company, 3 customer; new logins start after the seeded ones
        protected override void OnModelCreating(ModelBuilder model)
        {
            model.Entity<Login>().Property(x => x.Id).HasIdentityOptions(startValue: 3);
            model.Entity<Login>().HasData(
                new Login { Id = 1, username = "admin", password = "admin", role = 1 },
                new Login { Id = 2, username = "company", password = "company", role = 2 });
            model.Entity<Admin>().HasData(new Admin { Id = 1, l_id = 1, name = "Admin", email = "admin@homeshop.local", phone = 5550100 });
        }
    }
}
