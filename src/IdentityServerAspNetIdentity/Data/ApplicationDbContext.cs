/*
 * Maps Identity's tables with int keys for User and roles, plus the OtpVerifications table that
 * the OTP service uses, and makes every text column of User nullable.
 */
using IdentityServerAspNetIdentity.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace IdentityServerAspNetIdentity.Data
{
    public class ApplicationDbContext : IdentityDbContext<User, IdentityRole<int>, int>
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
        }

        public DbSet<OtpVerification> OtpVerifications { get; set; }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Runs first so that Identity's mapping of User already exists; the loop below then
            // also covers the inherited Identity string properties.
            base.OnModelCreating(builder);
            // User declares its text columns without '?', yet a user need not fill them all.
            foreach (var property in builder.Entity<User>().Metadata.GetProperties().Where(p => p.ClrType == typeof(string)))
            {
                property.IsNullable = true;
            }
        }
    }
}
