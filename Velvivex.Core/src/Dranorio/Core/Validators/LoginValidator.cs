/*
 * Declares the login credentials and FluentValidation rules that reject a missing or empty user
 * name or password.
 */
using FluentValidation;

namespace Dranorio.Core.Validators
{
    public class LoginData
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class LoginValidator : AbstractValidator<LoginData>
    {
        public LoginValidator()
        {
            // WithMessage covers only NotEmpty, so a null value also produces NotNull's default
            // message.
            RuleFor(ob => ob.Username).NotNull().NotEmpty().WithMessage("Please enter user name");
            RuleFor(ob => ob.Password).NotNull().NotEmpty().WithMessage("Please enter password");
        }
    }
}
