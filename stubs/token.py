#!/usr/bin/env python3
"""Stand-in for the token service that issues Bearer tokens to clients: prints a JWT signed (HS256)
with the jwtAuth settings of the web project's appsettings.json, valid for one hour."""
import base64, hashlib, hmac, json, os, time

settings_path = os.path.join(os.path.dirname(__file__), "..", "src", "IdentityServerAspNetIdentity", "appsettings.json")
jwt = json.load(open(settings_path))["ServiceConfiguration"]["jwtAuth"]


def encode(data):
    return base64.urlsafe_b64encode(data).rstrip(b"=").decode()


now = int(time.time())
header = encode(json.dumps({"alg": "HS256", "typ": "JWT"}).encode())
payload = encode(json.dumps({"iss": jwt["Issuer"], "aud": jwt["Audience"], "sub": "client",
                             "iat": now, "nbf": now, "exp": now + 3600}).encode())
signature = hmac.new(jwt["SecretKey"].encode(), f"{header}.{payload}".encode(), hashlib.sha256).digest()
print(f"{header}.{payload}.{encode(signature)}")
