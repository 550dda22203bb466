# Stand-in for the licence server's PHP API (validar_licenca.php), which cannot be had here.
# It answers GET ...?codigo_ativacao=<chave> with JSON in the fields velralix reads, and always refuses:
# it never answers "liberado" true. Start: python3 stubs/servidor_licenca.py <porta> (0 takes a free one);
# it prints the port it listens on, on 127.0.0.1.
import json
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse


class Licenca(BaseHTTPRequestHandler):
    def do_GET(self):
        chave = parse_qs(urlparse(self.path).query).get("codigo_ativacao", [""])[0]
        if re.fullmatch("[0-9a-fA-F]{40}", chave):
            resposta = {"codigo": 0, "liberado": False, "chave": chave,
                        "mensagem": "A licença da chave " + chave + " não está liberada."}
        else:
            resposta = {"codigo": 1, "liberado": False, "mensagem": "Código de ativação inválido."}
        corpo = json.dumps(resposta).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.end_headers()
        self.wfile.write(corpo)


servidor = HTTPServer(("127.0.0.1", int(sys.argv[1])), Licenca)
print(servidor.server_port, flush=True)
servidor.serve_forever()
